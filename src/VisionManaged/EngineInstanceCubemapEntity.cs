/*
 * Cubemap entity created with class "CubeMapHandle_cl" and a gizmo model. It starts with its
 * preview hidden, no light influence and both mesh flags cleared. Each setter casts the entity to
 * a cube map handle and forwards the value to native code. Export writes nothing and still reports
 * success unless SetExportAsEntity(true) was called.
 */
using CSharpFramework.Scene;
using CSharpFramework.Shapes;

namespace VisionManaged
{
  public unsafe class EngineInstanceCubemapEntity : EngineInstanceEntity
  {
    /// <summary>
    /// Defaults to false, so a new instance is not exported until SetExportAsEntity(true) is
    /// called.
    /// </summary>
    public bool m_bExport;

    public enum CubeMapRenderingType_e
    {
      Scene = 0,
      Specular = 1,
      RendererNode = 2,
    }

    public EngineInstanceCubemapEntity(Shape3D shape)
      : base("CubeMapHandle_cl", "gizmo_link.model", shape, null, true)
    {
      SetPreviewVisible(false);
      VisBaseEntity_cl* entity = (VisBaseEntity_cl*)GetEntity();
      VDynamicMesh* mesh = NativeMethods.GetMesh(entity);
      // A mask of 0 leaves the gizmo unaffected by every light.
      NativeMethods.SetLightInfluenceBitmask(entity, 0u);
      NativeMethods.SetMeshResourceFlag((VBaseMesh*)mesh, false);
      NativeMethods.SetMeshStateFlag((VBaseMesh*)mesh, false);
    }

    public override void DisposeObject()
    {
      base.DisposeObject();
    }

    public override bool OnExport(SceneExportInfo info)
    {
      if (!m_bExport)
        return true;
      return base.OnExport(info);
    }

    public new CubeMapHandle_cl* GetEntity()
    {
      // Hides the base GetEntity rather than overriding it, so base-class code and base-typed
      // references still get the plain entity pointer.
      return NativeMethods.CastToCubeMapHandle((VTypedObject*)base.GetEntity());
    }

    public void SetBlurPasses(int iNumPasses)
    {
      CubeMapHandle_cl* handle = GetEntity();
      NativeMethods.SetBlurPasses(handle, iNumPasses);
    }

    public void SetAutoGenMipMaps(bool bStatus)
    {
      CubeMapHandle_cl* handle = GetEntity();
      NativeMethods.SetAutoGenMipMaps(handle, bStatus);
    }

    public void UpdateCubemap()
    {
      CubeMapHandle_cl* handle = GetEntity();
      NativeMethods.UpdateCubemap(handle);
    }

    public void SetRenderFilterMask(uint iMask)
    {
      CubeMapHandle_cl* handle = GetEntity();
      // The uint-to-int cast keeps the bit pattern; for example, 0xFFFFFFFF arrives as -1.
      NativeMethods.SetRenderFilterMask(handle, (int)iMask);
    }

    public void SetClipPlanes(float fNear, float fFar)
    {
      CubeMapHandle_cl* handle = GetEntity();
      NativeMethods.SetClipPlanes(handle, fNear, fFar);
    }

    public void SetUpdateParams(bool bContinuous, float fInterval, bool bAlternate)
    {
      CubeMapHandle_cl* handle = GetEntity();
      NativeMethods.SetContinuousUpdate(handle, bContinuous);
      // The third argument is always passed as 0 here.
      NativeMethods.SetUpdateInterval(handle, fInterval, 0);
      NativeMethods.SetAlternatingUpdate(handle, bAlternate);
    }

    public void SetExportAsEntity(bool bStatus)
    {
      m_bExport = bStatus;
    }
  }
}
