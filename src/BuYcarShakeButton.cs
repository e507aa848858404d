/*
 * Plays the UI tween named "Shake" whenever Shake is called.
 */
using UnityEngine;
using DG.Tweening;

public class BuYcarShakeButton : MonoBehaviour
{
    private void Start()
    {
        
    }
    public void Shake()
    {
        UITween.ShowTween("Shake");
    }
}
