// Stand-in for the level editor's framework (CSharpFramework.Math): the vector, matrix and box types
// that the plug-in uses. Not the editor's code; only the members that the plug-in calls.
using System;

namespace CSharpFramework.Math
{
  [Serializable]
  public struct Vector3F
  {
    public float X, Y, Z;

    public Vector3F(float x, float y, float z)
    {
      X = x; Y = y; Z = z;
    }

    public static Vector3F operator -(Vector3F a, Vector3F b) { return new Vector3F(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
    public static bool operator ==(Vector3F a, Vector3F b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
    public static bool operator !=(Vector3F a, Vector3F b) { return !(a == b); }
    public override bool Equals(object obj) { return obj is Vector3F && (Vector3F)obj == this; }
    public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode(); }
  }

  [Serializable]
  public struct Vector4F
  {
    public float X, Y, Z, W;

    public Vector4F(float x, float y, float z, float w)
    {
      X = x; Y = y; Z = z; W = w;
    }
  }

  /// <summary>3x3 rotation matrix, row major (m[row*3+column]).</summary>
  [Serializable]
  public struct Matrix3F
  {
    public float M11, M12, M13, M21, M22, M23, M31, M32, M33;

    /// <summary>Rotation from yaw (Z), pitch (Y) and roll (X), in degrees.</summary>
    public static Matrix3F FromEuler(float yaw, float pitch, float roll)
    {
      double y = yaw * System.Math.PI / 180.0, p = pitch * System.Math.PI / 180.0, r = roll * System.Math.PI / 180.0;
      float cy = (float)System.Math.Cos(y), sy = (float)System.Math.Sin(y);
      float cp = (float)System.Math.Cos(p), sp = (float)System.Math.Sin(p);
      float cr = (float)System.Math.Cos(r), sr = (float)System.Math.Sin(r);
      Matrix3F m = new Matrix3F();
      m.M11 = cy * cp; m.M12 = cy * sp * sr - sy * cr; m.M13 = cy * sp * cr + sy * sr;
      m.M21 = sy * cp; m.M22 = sy * sp * sr + cy * cr; m.M23 = sy * sp * cr - cy * sr;
      m.M31 = -sp;     m.M32 = cp * sr;                m.M33 = cp * cr;
      return m;
    }

    public Vector3F Transform(Vector3F v)
    {
      return new Vector3F(M11 * v.X + M12 * v.Y + M13 * v.Z, M21 * v.X + M22 * v.Y + M23 * v.Z, M31 * v.X + M32 * v.Y + M33 * v.Z);
    }

    /// <summary>Rotates by the inverse (the transpose) of this rotation.</summary>
    public Vector3F TransformTransposed(Vector3F v)
    {
      return new Vector3F(M11 * v.X + M21 * v.Y + M31 * v.Z, M12 * v.X + M22 * v.Y + M32 * v.Z, M13 * v.X + M23 * v.Y + M33 * v.Z);
    }
  }

  [Serializable]
  public struct Matrix4F
  {
    public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

    public static Matrix4F Identity
    {
      get { Matrix4F m = new Matrix4F(); m.M11 = m.M22 = m.M33 = m.M44 = 1f; return m; }
    }
  }

  [Serializable]
  public class BoundingBox
  {
    public float vMin_X, vMin_Y, vMin_Z;
    public float vMax_X, vMax_Y, vMax_Z;

    public BoundingBox() { }

    public BoundingBox(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
    {
      Set(minX, minY, minZ, maxX, maxY, maxZ);
    }

    public void Set(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
    {
      vMin_X = minX; vMin_Y = minY; vMin_Z = minZ;
      vMax_X = maxX; vMax_Y = maxY; vMax_Z = maxZ;
    }
  }
}
