/*
 * Editor-side billboard groups that mirror a managed list of billboards into a native engine
 * billboard group. BillboardInstance holds one billboard's offset from the group origin, its scale
 * and its atlas value, and serializes only those; the world-space and final-scale fields are
 * outputs filled by the group. EngineInstanceBillboardGroup owns the native instance and stores
 * size, centre, color and atlas settings on the managed side. SetInstances calls UpdateMesh, which
 * reallocates the native billboard array and its UVs and then calls UpdateTransformation. Position
 * and orientation changes rerun only UpdateTransformation on the existing array, so that array
 * must already hold one entry per instance.
 */
using System;
using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Shapes;
using CSharpFramework.View;
using CSharpFramework.Scene;

using System.Runtime.InteropServices;
using CSharpFramework.Content;

namespace VisionManaged
{
  [Serializable]
  public class BillboardInstance : System.ICloneable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Only the local position, scale and atlas value are restored. Data without "_av" leaves the
    /// atlas value at 0. The world-space and final-scale fields stay 0 until UpdateTransformation
    /// writes them.
    /// </summary>
    public BillboardInstance(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      X = info.GetSingle("_x");
      Y = info.GetSingle("_y");
      Z = info.GetSingle("_z");
      ScaleX = info.GetSingle("_sx");
      ScaleY = info.GetSingle("_sy");
      if (CSharpFramework.Serialization.SerializationHelper.HasElement(info, "_av"))
        _fAtlasValue = info.GetSingle("_av");
    }

    public BillboardInstance()
    {
      X = 0;
      Y = 0;
      Z = 0;
      ScaleX = 1;
      ScaleY = 1;
      _fFinalScaleY = 1;
      _fFinalScaleX = 1;
      _wsZ = 0;
      _wsY = 0;
      _wsX = 0;
      _fAtlasValue = 0;
    }

    /// <summary>
    /// Every field is a float, so the copy is fully independent, including the world-space values
    /// derived last time.
    /// </summary>
    public virtual object Clone()
    {
      return this.MemberwiseClone();
    }
    /// <summary>
    /// The world-space and final-scale fields are left out because UpdateTransformation recomputes
    /// them from these values and the group transform.
    /// </summary>
    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      info.AddValue("_x", X);
      info.AddValue("_y", Y);
      info.AddValue("_z", Z);
      info.AddValue("_sx", ScaleX);
      info.AddValue("_sy", ScaleY);
      info.AddValue("_av", _fAtlasValue);
    }
    public float X
    {
      get
      {
        return _x;
      }
      set
      {
        _x = value;
      }
    }
    public float Y
    {
      get
      {
        return _y;
      }
      set
      {
        _y = value;
      }
    }
    public float Z
    {
      get
      {
        return _z;
      }
      set
      {
        _z = value;
      }
    }

    public float ScaleX
    {
      get
      {
        return _sx;
      }
      set
      {
        _sx = value;
      }
    }
    public float ScaleY
    {
      get
      {
        return _sy;
      }
      set
      {
        _sy = value;
      }
    }

    /// <summary>
    /// Reading gives the mean of both axes: ScaleX 2 and ScaleY 4 read as 3. Writing sets both
    /// axes, so any non-uniform scale is lost.
    /// </summary>
    public float UniformScale
    {
      get
      {
        return (ScaleX + ScaleY) * 0.5f;
      }
      set
      {
        ScaleY = value; ScaleX = value;
      }
    }

    float _x;
    float _y;
    float _z;
    float _sx;
    float _sy;
    /// <summary>
    /// The atlas value is a fraction that UpdateMesh maps to an atlas rectangle index. The ws and
    /// final-scale fields are written by UpdateTransformation and read back by callers.
    /// </summary>
    public float _fAtlasValue;
    public float _wsX;
    public float _wsY;
    public float _wsZ;
    public float _fFinalScaleX;
    public float _fFinalScaleY;
  }

  public class EngineInstanceBillboardGroup : IEngineShapeInstance
  {
    /// <summary>
    /// Group position and Euler angles, combined in UpdateTransformation with each instance's local
    /// offset.
    /// </summary>
    float _x;
    float _y;
    float _z;
    float _yaw;
    float _pitch;
    float _roll;

    /// <summary>
    /// Base size is multiplied by each instance's scale in UpdateTransformation. The relative
    /// centre reaches the native mesh only in UpdateMesh.
    /// </summary>
    float m_fBaseSizeX;
    float m_fBaseSizeY;
    float m_fRelCenterX;
    float m_fRelCenterY;
    /// <summary>
    /// Visibility and the view bitmask are merged in UpdateVisibleStatus. Color and brightness are
    /// copied only in UpdateMesh.
    /// </summary>
    bool m_bVisible;
    bool m_bUseBrightness;
    uint m_iVisibleBitmask;
    uint m_iColor;

    /// <summary>
    /// Allocated in the constructor and freed with its billboard array in DisposeObject.
    /// </summary>
    unsafe VBillboardGroupInstance* m_pMesh;
    TextureAtlas m_pAtlas;

    /// <summary>
    /// The caller's array itself, not a copy; UpdateTransformation writes the world-space results
    /// back into these objects.
    /// </summary>
    BillboardInstance[] m_pInstances;

    public unsafe EngineInstanceBillboardGroup()
    {
      m_pMesh = VisionEngine.New<VBillboardGroupInstance>();
    }

    /// <summary>
    /// The billboard array is reached through the mesh, so it is deleted before the mesh. Clearing
    /// the pointer makes a second call return at once.
    /// </summary>
    public override unsafe void DisposeObject()
    {
      if (m_pMesh == null)
        return;
      VisionEngine.Delete(m_pMesh->m_pBillboards);
      VisionEngine.Delete(m_pMesh);
      m_pMesh = null;
    }

    public override unsafe IntPtr GetNativeObject()
    {
      return new IntPtr(m_pMesh);
    }

    public override void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      m_bVisible = bStatus;
      UpdateVisibleStatus();
    }

    public override void SetPosition(float x, float y, float z)
    {
      _x = x; _y = y; _z = z;
      UpdateTransformation();
    }
    public override void SetOrientation(float yaw, float pitch, float roll)
    {
      _yaw = yaw; _pitch = pitch; _roll = roll;
      UpdateTransformation();
    }

    /// <summary>
    /// Billboard sizes come only from the base size times each instance's scale; the group's scale
    /// is ignored.
    /// </summary>
    public override void SetScaling(float x, float y, float z)
    {
      // Not supported
    }

    public override unsafe void SetUniqueID(ulong iID)
    {
      if (m_pMesh != null) ((VisTypedEngineObject_cl*)m_pMesh)->SetUniqueID((long)iID);
    }

    public override unsafe void OnRecomputeVisibility()
    {
      if (m_pMesh != null) ((VisStaticMeshInstance_cl*)m_pMesh)->ReComputeVisibility();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override unsafe bool OnExport(SceneExportInfo info)
    {
      // nothing to export for empty billboard groups:
      if (m_pInstances == null || m_pInstances.Length == 0)
        return true;

      // A non-empty group writes its native instance into the export archive supplied by the scene
      // exporter.
      VArchive* pArchive = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
      pArchive->WriteObject((VTypedObject*)m_pMesh);
      return true;
    }

    public void RenderShape(VisionViewBase view, ShapeRenderMode mode)
    {
    }

    public void SetVisibleBitmask(uint iVisibleBitmask)
    {
      m_iVisibleBitmask = iVisibleBitmask;
      UpdateVisibleStatus();
    }
    
    public unsafe void UpdateVisibleStatus()
    {
      // Hiding sends mask 0, which removes the group from all views. The stored bitmask is kept,
      // so showing it again restores the same views.
      uint iMask = m_bVisible ? m_iVisibleBitmask : 0;
      ((VisStaticMeshInstance_cl*)m_pMesh)->SetVisibleBitmask(iMask);
    }
      
    public void SetBaseSize(float x, float y)
    {
      m_fBaseSizeX = x;
      m_fBaseSizeY = y;
    }
    public void SetRelCenter(float x, float y)
    {
      m_fRelCenterX = x;
      m_fRelCenterY = y;
    }

    public unsafe void SetBlendMode(TransparencyType transp, [MarshalAs(UnmanagedType.U1)] bool bDeferredLighting)
    {
      // Only opaque and alpha-tested groups keep deferred lighting; any blended transparency type
      // forces it off before the call reaches the native mesh.
      switch (transp)
      {
        case TransparencyType.None:
        case TransparencyType.AlphaTest:
          break;
        default:
          bDeferredLighting = false;
          break;
      }

      if (m_pMesh != null) m_pMesh->SetBlendMode(transp, bDeferredLighting);
    }
    /// <summary>
    /// Only stored here; the native mesh gets the values on the next UpdateMesh.
    /// </summary>
    public void SetColor(uint iCol, [MarshalAs(UnmanagedType.U1)] bool bUseBrightness)
    {
      m_iColor = iCol;
      m_bUseBrightness = bUseBrightness;
    }
    public unsafe void ReassignShader()
    {
      if (m_pMesh != null)
        m_pMesh->ReassignShader();
    }

    public unsafe void SetClipDistances(float fNear, float fFar)
    {
      if (m_pMesh != null)
        m_pMesh->SetClipDistances(fNear, fFar);
    }
    public unsafe void SetCastStaticShadows([MarshalAs(UnmanagedType.U1)] bool bStatus)
    {
      if (m_pMesh != null)
        ((VisStaticMeshInstance_cl*)m_pMesh)->SetCastStaticShadows(bStatus);
    }

    /// <summary>
    /// Set base size, centre and color before this call, because UpdateMesh copies them into the
    /// native mesh now.
    /// </summary>
    public void SetInstances(BillboardInstance[] pData, TextureAtlas pAtlas)
    {
      m_pInstances = pData;
      m_pAtlas = pAtlas;
      UpdateMesh();
    }

    public static int GetCurrentRawDataVersion()
    {
      return 1;
    }

    /// <summary>
    /// A null instance array gives a count of 0. The old array is freed and replaced even then, so
    /// the native group ends up with no billboards.
    /// </summary>
    public unsafe void UpdateMesh()
    {
      int iCount = m_pInstances != null ? m_pInstances.Length : 0;
      VisionEngine.Delete(m_pMesh->m_pBillboards);
      m_pMesh->m_pBillboards = VisionEngine.NewArray<VBillboard>(iCount);
      m_pMesh->m_iBillboardCount = iCount;
      m_pMesh->m_fRelCenterX = m_fRelCenterX;
      m_pMesh->m_fRelCenterY = m_fRelCenterY;
      m_pMesh->m_iColor = m_iColor;
      m_pMesh->m_bUseBrightness = m_bUseBrightness;
      // The texture is looked up by the atlas's file name; without an atlas the billboards have no
      // texture.
      m_pMesh->m_pTexture = m_pAtlas != null ? VisionEngine.FindResource<VTextureObject>(m_pAtlas.TextureFile) : null;
      for (int i = 0; i < iCount; i++)
      {
        // With no atlas or an empty one, each billboard shows the whole texture, as UV rectangle
        // 0,0 to 1,1.
        float[] uv = { 0, 0, 1, 1 };
        if (m_pAtlas != null && m_pAtlas.Rectangles.Count > 0)
          uv = m_pAtlas.Rectangles[System.Math.Min((int)(m_pInstances[i]._fAtlasValue * m_pAtlas.Rectangles.Count), m_pAtlas.Rectangles.Count - 1)];
        for (int k = 0; k < 4; k++)
          m_pMesh->m_pBillboards[i].m_fUV[k] = uv[k];
      }
      // The new array holds only UVs at this point; pivots and sizes are filled in now.
      UpdateTransformation();
    }

    /// <summary>
    /// Each local offset is rotated by the group's Euler angles and then moved by the group
    /// position. For a group at (100,0,0) with no rotation, an instance at (1,2,3) gets its pivot
    /// at (101,2,3). A base size of 10 with ScaleX 2 gives a width of 20. With no instances it
    /// returns early and leaves the native data as it was.
    /// </summary>
    public unsafe void UpdateTransformation()
    {
      if (m_pInstances == null)
        return;
      CSharpFramework.Math.Matrix3F rotation = CSharpFramework.Math.Matrix3F.FromEuler(_yaw, _pitch, _roll);
      for (int i = 0; i < m_pInstances.Length; i++)
      {
        BillboardInstance inst = m_pInstances[i];
        CSharpFramework.Math.Vector3F ws = rotation.Transform(new CSharpFramework.Math.Vector3F(inst.X, inst.Y, inst.Z));
        inst._wsX = _x + ws.X;
        inst._wsY = _y + ws.Y;
        inst._wsZ = _z + ws.Z;
        inst._fFinalScaleX = inst.ScaleX;
        inst._fFinalScaleY = inst.ScaleY;

        VBillboard* pBillboard = m_pMesh->m_pBillboards + i;
        pBillboard->m_vPivot = new hkvVec3(inst._wsX, inst._wsY, inst._wsZ);
        pBillboard->m_fSizeX = m_fBaseSizeX * inst._fFinalScaleX;
        pBillboard->m_fSizeY = m_fBaseSizeY * inst._fFinalScaleY;
      }
    }
  }
}
