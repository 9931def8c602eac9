// Stand-in for the Vision engine's base object types (VTypedObject, VisTypedEngineObject_cl, VisObject3D_cl),
// its math structs, managed resources and the scene archive. Not the engine: plain native structs (see
// VisionEngine.cs) whose methods store and read their fields. "Derived" structs put their base struct first,
// so a cast to the base type reads the same fields.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct hkvVec3
{
  public float x, y, z;

  public hkvVec3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

[StructLayout(LayoutKind.Sequential)]
public struct hkvAlignedBBox
{
  public hkvVec3 m_vMin;
  public hkvVec3 m_vMax;

  public bool IsValid()
  {
    return m_vMin.x <= m_vMax.x && m_vMin.y <= m_vMax.y && m_vMin.z <= m_vMax.z;
  }
}

/// <summary>Root of the engine's objects: a reference counter.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct VTypedObject
{
  public int m_iRefCount;

  public int AddRef() { return ++m_iRefCount; }

  /// <summary>Drops a reference; the object is deleted when none is left.</summary>
  public int Release()
  {
    int iCount = --m_iRefCount;
    if (iCount <= 0)
      fixed (VTypedObject* self = &this)
        VisionEngine.Delete(self);
    return iCount;
  }
}

/// <summary>A class type of the engine, as GetClassTypeId returns it.</summary>
public unsafe struct VType
{
  public sbyte* m_szClassName;
}

/// <summary>A component attached to an engine object.</summary>
public unsafe struct IVObjectComponent
{
  public VType* m_pType;
  public VisTypedEngineObject_cl* m_pOwner;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct VisTypedEngineObject_cl
{
  public VTypedObject m_Base;
  public long m_iUniqueID;

  public void SetUniqueID(long iID) { m_iUniqueID = iID; }

  /// <summary>The components attached to this object.</summary>
  public List<IntPtr> Components
  {
    get { fixed (VisTypedEngineObject_cl* self = &this) return VisionEngine.GetData<List<IntPtr>>(self); }
  }

  public void AddComponent(IVObjectComponent* pComponent)
  {
    fixed (VisTypedEngineObject_cl* self = &this)
      pComponent->m_pOwner = self;
    Components.Add((IntPtr)pComponent);
  }

  public IVObjectComponent* GetComponentOfBaseType(VType* pType)
  {
    foreach (IntPtr p in Components)
      if (((IVObjectComponent*)p)->m_pType == pType)
        return (IVObjectComponent*)p;
    return null;
  }
}

/// <summary>An object with a position and orientation in the scene (yaw, pitch, roll in degrees).</summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
public unsafe struct VisObject3D_cl
{
  [FieldOffset(0)] public VisTypedEngineObject_cl m_Base;
  [FieldOffset(16)] public hkvVec3 m_vPosition;
  [FieldOffset(28)] public hkvVec3 m_vOrientation;
  [FieldOffset(40)] public VisObject3D_cl* m_pParent;
  [FieldOffset(48)] public uint m_iVisibleBitmask;
  [FieldOffset(52)] public int m_iObject3DFlags;

  public void SetPosition(float x, float y, float z) { m_vPosition = new hkvVec3(x, y, z); }
  public void SetOrientation(float yaw, float pitch, float roll) { m_vOrientation = new hkvVec3(yaw, pitch, roll); }
  public void SetVisibleBitmask(uint iMask) { m_iVisibleBitmask = iMask; }

  public void Set3DObjectFlag(int iFlag, int bStatus)
  {
    if (bStatus != 0)
      m_iObject3DFlags |= iFlag;
    else
      m_iObject3DFlags &= ~iFlag;
  }

  /// <summary>Re-applies the binding to the parent: a bound object takes its parent's transformation.</summary>
  public void UpdateBinding()
  {
    if (m_pParent == null)
      return;
    m_vPosition = m_pParent->m_vPosition;
    m_vOrientation = m_pParent->m_vOrientation;
  }
}

/// <summary>A resource loaded from a file (model, mesh, texture, effect file).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VManagedResource
{
  public VTypedObject m_Base;
  public sbyte* m_szFilename;
  public int m_iResourceFlags;
}

public unsafe struct VTextureObject
{
  public VManagedResource m_Base;
  public int m_iDataSize; // the texel data (the stand-in's video memory)
  public byte* m_pData;

  public sbyte* GetFilename() { return m_Base.m_szFilename; }
}

/// <summary>The scene archive: it records, in order, each object written to it with a copy of its state.</summary>
public unsafe struct VArchive
{
  public int m_iObjectCount;

  public static VArchive* Create()
  {
    return VisionEngine.New<VArchive>();
  }

  public List<VArchiveEntry> Entries
  {
    get { fixed (VArchive* self = &this) return VisionEngine.GetData<List<VArchiveEntry>>(self); }
  }

  public void WriteObject(VTypedObject* pObj)
  {
    Entries.Add(new VArchiveEntry(pObj));
    m_iObjectCount++;
  }

  public void Write(VTypedObject* pObj) { WriteObject(pObj); }
}

/// <summary>One object written to an archive: its native type and its bytes at the time of writing.</summary>
public unsafe sealed class VArchiveEntry
{
  public readonly IntPtr Object;
  public readonly Type Type;
  public readonly byte[] Data;

  public VArchiveEntry(VTypedObject* pObj)
  {
    Object = (IntPtr)pObj;
    Type = VisionEngine.TypeOf(pObj);
    Data = new byte[VisionEngine.SizeOf(pObj)];
    if (Data.Length > 0)
      Marshal.Copy(Object, Data, 0, Data.Length);
  }

  public string TypeName { get { return Type == null ? "null" : Type.Name; } }

  /// <summary>The object's state as it was written.</summary>
  public T Read<T>() where T : unmanaged
  {
    if (Data.Length < sizeof(T))
      throw new InvalidOperationException(TypeName + " is not a " + typeof(T).Name);
    fixed (byte* p = Data)
      return *(T*)p;
  }
}
