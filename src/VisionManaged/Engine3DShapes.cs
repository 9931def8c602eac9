/*
 * Wraps a native sun glare and a native volumetric cone as editor shape instances. Each class
 * allocates its native object in the constructor and frees it in DisposeObject. Editor-facing
 * setters write straight into the native object's fields through the pointer. The glare folds a
 * visible flag, a hardware-support flag and a bitmask into one native visible mask. The cone
 * exposes its angles, size and density, reports a fixed-size bounding box and writes itself into
 * the scene archive on export.
 */
using System;
using System.Diagnostics;
using CSharpFramework;
using CSharpFramework.Shapes;
using CSharpFramework.Math;
using ManagedFramework;
using CSharpFramework.Scene;

namespace VisionManaged
{
    public class EngineInstanceSunglare : IEngineInstanceObject3D
    {
        bool m_bVisible;
        bool m_bCompatible;
        /// <summary>
        /// Owned native glare, set to null after DisposeObject; the glare setters below then do
        /// nothing because of their null checks.
        /// </summary>
        unsafe VSunGlare* m_pGlare;

        unsafe public EngineInstanceSunglare()
        {
            // Read once at construction; when false, UpdateVisibleState keeps the native mask at 0
            // regardless of SetVisible.
            m_bCompatible = VisionEngine.SunGlareSupported;
            m_pGlare = VisionEngine.New<VSunGlare>();
        }

        unsafe public override void DisposeObject()
        {
            VisionEngine.Delete(m_pGlare);
            m_pGlare = null;
        }

        unsafe public override void* GetObject3D()
        {
            return m_pGlare;
        }

        public override void SetVisible(bool bStatus)
        {
            m_bVisible = bStatus;
            UpdateVisibleState();
        }

        public override void SetScaling(float x, float y, float z)
        {
        }

        public override void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
        {
        }

        public override bool GetLocalBoundingBox(ref BoundingBox bbox)
        {
            return false;
        }

        unsafe public void SetGlareIntensity(float fInt)
        {
            // The native intensity is the editor value divided by 1024, so 512 becomes 0.5.
            if (m_pGlare != null)
                m_pGlare->m_fIntensity = fInt / 1024.0f;
        }

        unsafe public void SetBlurPasses(int iPasses)
        {
            if (m_pGlare != null)
                m_pGlare->m_iBlurPasses = iPasses;
        }

        unsafe public void SetUseTimeOfDay(bool bStatus)
        {
            if (m_pGlare != null)
                m_pGlare->m_bUseTimeOfDay = bStatus;
        }

        uint m_iVisibleBitmask;

        public void SetVisibleBitmask(uint uiMask)
        {
            m_iVisibleBitmask = uiMask;
            UpdateVisibleState();
        }

        public void RenderDirection(VisionViewBase view, ShapeRenderMode mode)
        {
        }

        unsafe public void UpdateVisibleState()
        {
            // The bitmask only reaches the glare when it is both visible and supported; otherwise
            // 0 hides it. SetVisible and SetVisibleBitmask both recompute it, so they may be
            // called in either order.
            uint iMask = (m_bVisible&&m_bCompatible) ? m_iVisibleBitmask : 0;
            if (m_pGlare != null)
                m_pGlare->VisibleBitmask = (int)iMask;
        }
    }


    public class EngineInstanceVolumetricCone : IEngineInstanceObject3D
    {
        private float m_fLen;
        unsafe private VolumetricCone_cl* m_pCone = null; // VolumetricCone instance
        private int m_iResolution; // shadow resolution
        private uint m_iMaskEntity; // if shadow is rendered
        private uint m_iMaskWorld; // if shadow is rendered
        #region Constructor
        unsafe public EngineInstanceVolumetricCone()
        {
            // The cone pointer is nulled by DisposeObject, and the cone setters below have no null
            // check, so they must not be called after disposal.
            m_pCone = VisionEngine.New<VolumetricCone_cl>();

            m_iMaskWorld = 0;
            m_iMaskEntity = 0;

            m_iResolution = 512;

            m_fLen = 100.0f;
        }

        #endregion
        public override unsafe void DisposeObject()
        {
            VisionEngine.Delete(m_pCone);
            m_pCone = null;
        }

        public override unsafe void SetVisible(bool bStatus)
        {
            // Keeps the cone's own visible field and the generic visibility flag in step.
            m_pCone->m_bVisible = bStatus;
            m_pCone->Set3DObjectFlag(Native.V_FLAG_IS_VISIBLE, bStatus ? 1 : 0);
        }
        public override void SetScaling(float x, float y, float z)
        {
        }

        public override unsafe void* GetObject3D()
        {
            return m_pCone;
        }

        public override void TraceShape(CSharpFramework.Shapes.Shape3D ownerShape, CSharpFramework.Math.Vector3F rayStart, CSharpFramework.Math.Vector3F rayEnd, ref CSharpFramework.ShapeTraceResult result)
        {
            // We don't want this to be picked in the editor
        }

        public override bool GetLocalBoundingBox(ref BoundingBox bbox)
        {
            // A fixed cube of half-size 30 times the global unit scaling, e.g. scaling 1 gives
            // -30..30 on each axis, whatever the cone angles or length.
            var fRange = EditorManager.Settings.GlobalUnitScaling * 30.0f;
            bbox.Set(-fRange, -fRange, -fRange, fRange, fRange, fRange);
            return true;
        }

        public override unsafe bool OnExport(SceneExportInfo info)
        {
            // The assert only runs in debug builds; the native cone is written into the archive
            // pointer supplied by the export info.
            Debug.Assert(m_pCone != null);
            ((VArchive*)info.NativeShapeArchivePtr.ToPointer())->WriteObject((VTypedObject*)m_pCone);
            return true;
        }

        public bool IsShadowCone()
        {
            // A cone counts as a shadow cone when either the world or the entity mask is non-zero.
            return m_iMaskWorld !=0 || m_iMaskEntity != 0;
        }

        #region Native functions - Parameters

        /// <summary>
        /// Set density of shadow cone
        /// </summary>
        unsafe public void SetDensity(float fDensity)
        {
            m_pCone->m_fDensity = fDensity;
        }

        /// <summary>
        /// Set angle of volumetric cone
        /// </summary>
        unsafe public void SetConeAngles(float fAngleX, float fAngleY)
        {
            m_pCone->m_angleX = fAngleX;
            m_pCone->m_angleY = fAngleY;

            // For a 90 degree X angle, 90*0.008726647 ≈ 0.785, tan ≈ 1.0, giving a factor of 2;
            // only the X angle feeds this factor.
            m_pCone->m_fConeSizeFactor = (float)System.Math.Tan(fAngleX * 0.008726647f) * 2;
            // Changing the cone's shape clears the occlusion flag, as SetStartSize does too.
            m_pCone->m_bRelevantForOcclusion = false;
        }

        /// <summary>
        /// Set distance of volumetric cone
        /// </summary>
        unsafe public void SetStartDistance(float fDist)
        {
            m_pCone->SetStartDistance(fDist, false);
        }

        /// <summary>
        /// Set start double size for volumeric cone
        /// </summary>
        unsafe public void SetStartSize(float fSize)
        {
            m_pCone->m_fStartSize = fSize;
            m_pCone->m_bRelevantForOcclusion = false;
        }

        #endregion
    }
}
