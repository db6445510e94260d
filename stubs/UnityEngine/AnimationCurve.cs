// Stand-in for the Unity engine: AnimationCurve and Keyframe, evaluated by Hermite interpolation of the keys as Unity does.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			this.inTangent = 0f;
			this.outTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
			Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time));
		}

		public AnimationCurve() : this(new Keyframe[0])
		{
		}

		// The value at time: clamped to the first/last key outside the keys' range, a cubic Hermite
		// segment between the two keys around it (using their out/in tangents) inside it.
		public float Evaluate(float time)
		{
			if (m_keys.Length == 0)
				return 0f;
			if (m_keys.Length == 1 || time <= m_keys[0].time)
				return m_keys[0].value;
			Keyframe last = m_keys[m_keys.Length - 1];
			if (time >= last.time)
				return last.value;
			int i = 1;
			while (m_keys[i].time < time)
				i++;
			Keyframe k0 = m_keys[i - 1];
			Keyframe k1 = m_keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f)
				return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;
			float t = (time - k0.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
