/*
 * Serializable value types for a position along a path, a segment of it and sampling settings.
 * CurvyVectorRelative keeps a position clamped to 0..1 and a direction reduced to +1 or -1.
 * CurvyVector adds MaxDistance: -1 means relative, and any other value switches clamping to
 * 0..MaxDistance. CurvyRange clamps From and To per mode and compares with Mathf.Approximately.
 * CurvyDistribution holds sampling values that Validate lifts to small minimums. Public fields are
 * not re-clamped on assignment, so the setters or a Validate overload must run after a bound
 * changes.
 */
using System;
using FluffyUnderware.DevTools;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    [Serializable]
    public class CurvyVectorRelative
    {
        [SerializeField] internal float m_Position;
        /// <summary>
        /// Defaults to 1, the forward direction.
        /// </summary>
        [SerializeField] internal int m_Direction = 1;

        public CurvyVectorRelative()
        {
        }

        /// <summary>
        /// Copies the fields directly, so no setter logic or clamping runs.
        /// </summary>
        public CurvyVectorRelative(CurvyVectorRelative org)
        {
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }

        public CurvyVectorRelative(float position, int direction)
        {
            // Direction is set first; the Position setter then triggers Validate, which clamps the
            // position.
            Direction = direction;
            Position = position;
        }

        public float Position
        {
            get { return m_Position; }
            set
            {
                // Assigning the value already stored skips Validate.
                if (m_Position != value)
                {
                    m_Position = value;
                    Validate();
                }
            }
        }

        public int Direction
        {
            get { return m_Direction; }
            set
            {
                if (value != m_Direction)
                {
                    // Any positive value becomes 1 and zero or negative becomes -1, e.g. 5 gives 1
                    // and 0 gives -1.
                    if (value > 0)
                        m_Direction = 1;
                    else
                        m_Direction = -1;
                }
            }
        }

        public virtual void Validate()
        {
            m_Position = Mathf.Clamp01(m_Position);
        }
    }

    [Serializable]
    public class CurvyVector : CurvyVectorRelative
    {
        /// <summary>
        /// -1 marks relative mode; any other value is the upper bound Validate clamps the position
        /// to.
        /// </summary>
        public float MaxDistance;

        public CurvyVector() : base()
        {
            MaxDistance = -1;
        }

        /// <summary>
        /// Copies fields directly without validation.
        /// </summary>
        public CurvyVector(CurvyVector org)
        {
            MaxDistance = org.MaxDistance;
            m_Position = org.m_Position;
            m_Direction = org.m_Direction;
        }

        public CurvyVector(float position, int direction) : this(position, direction, -1)
        {
        }

        public CurvyVector(float position, int direction, float maxDistance)
        {
            // MaxDistance is assigned before Position, so the Validate inside the setter already
            // clamps against it; CurvyVector(12, 1, 10) ends with Position 10.
            MaxDistance = maxDistance;
            Direction = direction;
            Position = position;
        }


        public void Absolute(float maxDistance)
        {
            // Switches to absolute mode and reclamps the current position to 0..maxDistance.
            MaxDistance = maxDistance;
            Validate();
        }

        public void Relative()
        {
            // The stored value is clamped to 0..1 rather than converted, so an absolute position
            // of 7 becomes 1.
            MaxDistance = -1;
            Validate();
        }

        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }

        public override void Validate()
        {
            // An exact comparison with the -1 marker; any other value, including 0, selects the
            // absolute clamp, so MaxDistance 0 forces the position to 0.
            if (MaxDistance == -1)
                base.Validate();
            else
                m_Position = Mathf.Clamp(m_Position, 0f, MaxDistance);
        }
    }

    [Serializable]
    public class CurvyRange
    {
        public enum RangeMode
        {
            Relative,
            Absolute,
            NonLinear
        } ;

        /// <summary>
        /// Relative and NonLinear ranges are clamped to 0..1 by Validate; Absolute ranges are
        /// capped by MaxDistance.
        /// </summary>
        public RangeMode Mode;
        public float From;
        public float To;
        public float MaxDistance;

        public CurvyRange()
        {
            Mode = RangeMode.Relative;
            From = 0;
            To = 1;
        }

        public CurvyRange(RangeMode mode, float from, float to)
        {
            Mode = mode;
            From = from;
            To = to;
        }

        /// <summary>
        /// Returns the range length
        /// </summary>
        /// <returns></returns>
        public float Length
        {
            // After Validate, To is never below From, so the length is zero or more.
            get { return To - From; }
        }

        public static CurvyRange Relative(float from, float to)
        {
            CurvyRange v = new CurvyRange(RangeMode.Relative, from, to);
            v.Validate();
            return v;
        }

        public static CurvyRange Absolute(float from, float to)
        {
            CurvyRange v = new CurvyRange(RangeMode.Absolute, from, to);
            // The real bound is not known yet, so To bounds itself until Validate(maxDistance)
            // sets it.
            v.MaxDistance = to;
            v.Validate();
            return v;
        }

        public static CurvyRange NonLinear(float from, float to)
        {
            CurvyRange v = new CurvyRange(RangeMode.NonLinear, from, to);
            v.Validate();
            return v;
        }

        /// <summary>
        /// Sets the absolute bound before validating, so Absolute ranges are capped by it.
        /// </summary>
        public void Validate(float maxDistance)
        {
            MaxDistance = maxDistance;
            Validate();
        }

        public void Validate()
        {
            // Negative From becomes 0 in every mode; in Absolute mode From has no upper cap, and
            // the last step raises To to From, so with MaxDistance 10, From 12 and To 15 the
            // result is To 12.
            if (From < 0)
                From = 0;
            if (Mode == RangeMode.Absolute)
            {
                // MaxDistance is 0 unless set, so an Absolute range built by the constructor alone
                // collapses To down to 0 and then up to From.
                if (To > MaxDistance)
                    To = MaxDistance;
            }
            else
            {
                if (From > 1)
                    From = 1;
                if (To > 1)
                    To = 1;
            }
            // Keeps To at or above From.
            if (To < From)
                To = From;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var other = obj as CurvyRange;
            if (other == null) return false;

            return Equals(other);
        }

        public bool Equals(CurvyRange with)
        {
            // MaxDistance takes no part in equality.
            return Mode == with.Mode && Mathf.Approximately(From, with.From) && Mathf.Approximately(To, with.To);
        }

        public override int GetHashCode()
        {
            // The hash uses the exact Mode, From and To values; MaxDistance is left out, as in
            // Equals.
            return new ValueTuple<RangeMode, float, float>(Mode, From, To).GetHashCode();
        }
    }

    [Serializable]
    public class CurvyDistribution
    {
        public enum DistributionMode
        {
            NonLinear,
            Distance,
            Adaptive
        }

        /// <summary>
        /// The factories fill Step for NonLinear and Distance, and Angle with MinDistance for
        /// Adaptive.
        /// </summary>
        public DistributionMode Mode;
        public float Step;
        public float MinDistance;
        public float Angle;

        public CurvyDistribution()
        {
            Mode = DistributionMode.Distance;
            Step = 1;
            MinDistance = 0.2f;
            Angle = 5;
        }

        public CurvyDistribution(DistributionMode mode, float step, float angle, float minDistance)
        {
            Mode = mode;
            Step = step;
            MinDistance = minDistance;
            Angle = angle;
        }

        public static CurvyDistribution NonLinear(float step)
        {
            return new CurvyDistribution(DistributionMode.NonLinear, step, 0, 5);
        }

        public static CurvyDistribution Distance(float step)
        {
            return new CurvyDistribution(DistributionMode.Distance, step, 0, 5);
        }

        public static CurvyDistribution Adaptive(float angle, float minDistance)
        {
            // Step starts at -1 here; Validate would lift it to 0.0001.
            return new CurvyDistribution(DistributionMode.Adaptive, -1, angle, minDistance);
        }

        public void Validate()
        {
            // An angle approximately zero becomes 0.001, and MinDistance and Step are raised to
            // 0.001 and 0.0001; a Step of 0 becomes 0.0001.
            if (Mathf.Approximately(0, Angle))
                Angle = 0.001f;
            if (MinDistance < 0.001f)
                MinDistance = 0.001f;
            if (Step < 0.0001f)
                Step = 0.0001f;
        }

        /// <summary>
        /// With no Equals(object) override, this overload runs only when the argument is typed as
        /// CurvyDistribution.
        /// </summary>
        public bool Equals(CurvyDistribution with)
        {
            return Mode == with.Mode && Mathf.Approximately(Step, with.Step) &&
                   Mathf.Approximately(MinDistance, with.MinDistance) && Mathf.Approximately(Angle, with.Angle);
        }

        public override int GetHashCode()
        {
            return new ValueTuple<DistributionMode, float, float, float>(Mode, Step, MinDistance, Angle).GetHashCode();
        }
    }
}
