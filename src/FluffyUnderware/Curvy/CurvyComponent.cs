/*
 * Base Unity component that runs in edit mode, caches its Transform on first access and reads
 * timing from CurvyUtility; subclasses override EditorUpdate and Initialize.
 */
using FluffyUnderware.DevTools.Attributes;
using FluffyUnderware.Curvy.Utils;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    [ExecuteInEditMode]
    public class CurvyComponent : MonoBehaviour
    {
        public delegate void CurvyComponentEvent(CurvyComponent sender);

        [Label(Tooltip = "Determines when to update")]
        public CurvyUpdateMethod UpdateIn;

        private Transform mTransform;

        public Transform Transform
        {
            get
            {
                // Unity's bool check on the cached field also treats a destroyed reference as
                // missing, so the cache refills on the next access.
                if (!mTransform)
                    mTransform = transform;
                return mTransform;
            }
        }

        public float DeltaTime
        {
            get { return CurvyUtility.DeltaTime; }
        }

        public virtual void EditorUpdate()
        {
            CurvyUtility.SetEditorTiming();
        }
		
        public virtual bool Initialize()
        {
            // The base implementation always reports false.
            return false;
        }
    }
}
