/*
 * Wraps a native skeletal bone proxy attached by name to a bone of a parent entity, and exposes it
 * as an engine 3D object. The constructor allocates and attaches the proxy. DisposeObject deletes
 * it and nulls the pointer, after which the queries return false or null and OnExport returns true
 * without writing. Position and orientation refresh the bone transform before the base class reads
 * it. The bounding box and export paths read native memory at fixed byte offsets. Visibility,
 * scaling, tracing and rendering do nothing.
 */
using CSharpFramework;
using CSharpFramework.Math;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using ManagedFramework;

namespace VisionManaged
{
  public unsafe class EngineInstanceBoneProxy : IEngineInstanceObject3D
  {
    /// <summary>
    /// Byte offsets into native object layouts, used for raw pointer reads; they must match the
    /// native structs exactly.
    /// </summary>
    private const int BoneIndexOffset = 280;
    private const int ModuleSystemParentOffset = 72;
    private const int BoneBoundingBoxOffset = 20;

    public VSkeletalBoneProxyObject* m_pBoneProxy;

    public EngineInstanceBoneProxy(EngineInstanceEntity parent, string boneName)
    {
      m_pBoneProxy = VisionEngine.New<VSkeletalBoneProxyObject>();
      m_pBoneProxy->AttachToEntityBone(parent.GetEntity(), boneName);
    }

    public override void DisposeObject()
    {
      VisionEngine.Delete(m_pBoneProxy);
      m_pBoneProxy = null;
    }

    public override void* GetObject3D()
    {
      return m_pBoneProxy;
    }

    public override void SetVisible(bool bStatus)
    {
    }

    public override void SetScaling(float x, float y, float z)
    {
    }

    public override void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
    {
    }

    public override bool GetLocalBoundingBox(ref BoundingBox bbox)
    {
      if (m_pBoneProxy == null)
        return false;
      // A negative bone index means the proxy is not bound to a bone, so no box is reported.
      int boneIndex = *(int*)((byte*)m_pBoneProxy + BoneIndexOffset);
      if (boneIndex < 0)
        return false;

      VisBaseEntity_cl* parent = GetParentEntity();
      // The parent, its mesh and its skeleton must all exist before GetBone is called; if any is
      // missing, the method returns false.
      if (parent == null || NativeMethods.HasMesh(parent) == 0 || NativeMethods.GetSkeleton(NativeMethods.GetMesh(parent)) == null)
        return false;

      VisSkeletalBone_cl* bone = NativeMethods.GetBone(NativeMethods.GetSkeleton(NativeMethods.GetMesh(parent)), boneIndex);
      // Six consecutive floats, starting BoneBoundingBoxOffset bytes into the bone, are passed to
      // bbox.Set in order.
      float* box = (float*)((byte*)bone + BoneBoundingBoxOffset);
      bbox.Set(box[0], box[1], box[2], box[3], box[4], box[5]);
      return true;
    }

    public override bool OnExport(SceneExportInfo info)
    {
      // The proxy is written only when the module-system parent check returns non-zero; otherwise
      // export still reports success.
      if (m_pBoneProxy == null || NativeMethods.HasModuleSystemParent((VisModuleSystemParent_cl*)((byte*)m_pBoneProxy + ModuleSystemParentOffset)) == 0)
        return true;
      VArchive* archive = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
      NativeMethods.WriteObject(archive, (VTypedObject*)m_pBoneProxy);
      return true;
    }

    public override bool GetPosition(ref Vector3F enginePosition)
    {
      if (m_pBoneProxy == null)
        return false;
      // Refreshing the transform first means the base read reflects the bone's current pose, not a
      // stale one.
      NativeMethods.UpdateBoneTransform(m_pBoneProxy);
      return base.GetPosition(ref enginePosition);
    }

    public override bool GetOrientation(ref Vector3F engineOrientation)
    {
      if (m_pBoneProxy == null)
        return false;
      NativeMethods.UpdateBoneTransform(m_pBoneProxy);
      return base.GetOrientation(ref engineOrientation);
    }

    public VisBaseEntity_cl* GetParentEntity()
    {
      if (m_pBoneProxy == null)
        return null;
      // The proxy's 3D parent is cast directly to an entity, matching the entity it was attached
      // to.
      return (VisBaseEntity_cl*)NativeMethods.GetParent((VisObject3D_cl*)m_pBoneProxy);
    }

    public void RenderShape(VisionViewBase view, ShapeRenderMode mode)
    {
    }
  }
}
