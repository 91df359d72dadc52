/*
 * Stand-in for Unity's maths types: Vector2, Vector3, Quaternion, Color, Mathf, Random,
 * AnimationCurve (linear between keys, clamped at the ends) and Keyframe.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _X, float _Y) { x = _X; y = _Y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { return ((Vector3)this).normalized; } }

        public void Set(float _X, float _Y) { x = _X; y = _Y; }

        public static Vector2 Lerp(Vector2 _A, Vector2 _B, float _T) { return Vector3.Lerp(_A, _B, _T); }

        public static Vector2 operator +(Vector2 _A, Vector2 _B) { return new Vector2(_A.x + _B.x, _A.y + _B.y); }
        public static Vector2 operator -(Vector2 _A, Vector2 _B) { return new Vector2(_A.x - _B.x, _A.y - _B.y); }
        public static Vector2 operator -(Vector2 _A) { return new Vector2(-_A.x, -_A.y); }
        public static Vector2 operator *(Vector2 _A, float _F) { return new Vector2(_A.x * _F, _A.y * _F); }
        public static implicit operator Vector3(Vector2 _V) { return new Vector3(_V.x, _V.y, 0f); }
        public static implicit operator Vector2(Vector3 _V) { return new Vector2(_V.x, _V.y); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _X, float _Y, float _Z = 0f) { x = _X; y = _Y; z = _Z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public void Set(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }

        public static float Dot(Vector3 _A, Vector3 _B) { return _A.x * _B.x + _A.y * _B.y + _A.z * _B.z; }

        public static Vector3 Cross(Vector3 _A, Vector3 _B)
        {
            return new Vector3(_A.y * _B.z - _A.z * _B.y, _A.z * _B.x - _A.x * _B.z, _A.x * _B.y - _A.y * _B.x);
        }

        public static Vector3 Lerp(Vector3 _A, Vector3 _B, float _T) { return _A + (_B - _A) * Mathf.Clamp01(_T); }

        // Turns the direction and lerps the length, as Unity's Slerp does.
        public static Vector3 Slerp(Vector3 _A, Vector3 _B, float _T)
        {
            _T = Mathf.Clamp01(_T);
            float lengthA = _A.magnitude, lengthB = _B.magnitude;
            Vector3 dirA = _A.normalized, dirB = _B.normalized;
            float dot = Mathf.Clamp(Dot(dirA, dirB), -1f, 1f);
            Vector3 side = (dirB - dirA * dot).normalized;
            if (lengthA < 1e-5f || lengthB < 1e-5f || side == zero) return Lerp(_A, _B, _T);
            float angle = (float)Math.Acos(dot) * _T;
            return (dirA * Mathf.Cos(angle) + side * Mathf.Sin(angle)) * Mathf.Lerp(lengthA, lengthB, _T);
        }

        public static float Angle(Vector3 _From, Vector3 _To)
        {
            float dot = Mathf.Clamp(Dot(_From.normalized, _To.normalized), -1f, 1f);
            // With a zero-length input the normalized vector is zero, the dot is 0 and the result
            // is 90 degrees, whereas Unity's Angle returns 0 when either vector has near-zero
            // length.
            return (float)(Math.Acos(dot) * 180.0 / Math.PI);
        }

        public static float SignedAngle(Vector3 _From, Vector3 _To, Vector3 _Axis)
        {
            return Angle(_From, _To) * (Dot(_Axis, Cross(_From, _To)) < 0f ? -1f : 1f);
        }

        public static Vector3 operator +(Vector3 _A, Vector3 _B) { return new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z); }
        public static Vector3 operator -(Vector3 _A, Vector3 _B) { return new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z); }
        public static Vector3 operator -(Vector3 _A) { return new Vector3(-_A.x, -_A.y, -_A.z); }
        public static Vector3 operator *(Vector3 _A, float _F) { return new Vector3(_A.x * _F, _A.y * _F, _A.z * _F); }
        public static Vector3 operator *(float _F, Vector3 _A) { return _A * _F; }
        public static Vector3 operator /(Vector3 _A, float _F) { return new Vector3(_A.x / _F, _A.y / _F, _A.z / _F); }
        public static bool operator ==(Vector3 _A, Vector3 _B) { return (_A - _B).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 _A, Vector3 _B) { return !(_A == _B); }
        /// <summary>
        /// Equals uses the tolerant == above, so vectors within 1e-5 of each other are Equals here,
        /// whereas Unity's Equals compares the three components exactly.
        /// </summary>
        public override bool Equals(object _Other) { return _Other is Vector3 && this == (Vector3)_Other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _X, float _Y, float _Z, float _W) { x = _X; y = _Y; z = _Z; w = _W; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float _Angle, Vector3 _Axis)
        {
            Vector3 axis = _Axis.normalized;
            float half = _Angle * Mathf.Deg2Rad * 0.5f;
            float s = Mathf.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(half));
        }

        public static Quaternion operator *(Quaternion _A, Quaternion _B)
        {
            return new Quaternion(
                _A.w * _B.x + _A.x * _B.w + _A.y * _B.z - _A.z * _B.y,
                _A.w * _B.y + _A.y * _B.w + _A.z * _B.x - _A.x * _B.z,
                _A.w * _B.z + _A.z * _B.w + _A.x * _B.y - _A.y * _B.x,
                _A.w * _B.w - _A.x * _B.x - _A.y * _B.y - _A.z * _B.z);
        }

        public static Vector3 operator *(Quaternion _Q, Vector3 _V)
        {
            Quaternion r = _Q * new Quaternion(_V.x, _V.y, _V.z, 0f) * new Quaternion(-_Q.x, -_Q.y, -_Q.z, _Q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _R, float _G, float _B, float _A = 1f) { r = _R; g = _G; b = _B; a = _A; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }

        public static Color Lerp(Color _A, Color _B, float _T)
        {
            _T = Mathf.Clamp01(_T);
            return new Color(_A.r + (_B.r - _A.r) * _T, _A.g + (_B.g - _A.g) * _T, _A.b + (_B.b - _A.b) * _T, _A.a + (_B.a - _A.a) * _T);
        }

        public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Lerp(float _A, float _B, float _T) { return _A + (_B - _A) * Clamp01(_T); }
        public static float Clamp01(float _V) { return Clamp(_V, 0f, 1f); }
        public static float Clamp(float _V, float _Min, float _Max) { return _V < _Min ? _Min : _V > _Max ? _Max : _V; }
        public static float Sign(float _V) { return _V >= 0f ? 1f : -1f; }
        public static float Sin(float _V) { return (float)Math.Sin(_V); }
        public static float Cos(float _V) { return (float)Math.Cos(_V); }
        public static int Max(int _A, int _B) { return Math.Max(_A, _B); }
        public static int CeilToInt(float _V) { return (int)Math.Ceiling(_V); }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static float Range(float _Min, float _Max) { return _Min + (_Max - _Min) * value; }

        public static int Range(int _Min, int _Max) { return _Max <= _Min ? _Min : s_Random.Next(_Min, _Max); }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float _Time, float _Value) { time = _Time; value = _Value; }
    }

    public class AnimationCurve
    {
        private readonly List<Keyframe> m_Keys;

        public AnimationCurve(params Keyframe[] _Keys)
        {
            m_Keys = new List<Keyframe>(_Keys);
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float _Time)
        {
            if (m_Keys.Count == 0) return 0f;
            if (_Time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Count; i++)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                // Unity interpolates between keys using each key's tangents, which this Keyframe
                // lacks, so values between keys agree with Unity only when the tangents are
                // linear.
                if (_Time <= b.time) return Mathf.Lerp(a.value, b.value, (_Time - a.time) / (b.time - a.time));
            }
            return m_Keys[m_Keys.Count - 1].value;
        }
    }
}
