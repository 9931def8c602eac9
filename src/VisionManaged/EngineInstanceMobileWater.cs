/*
 * Wraps a native mobile water object. Visibility is the combination of a flag and a mask, and
 * changing either one re-sends the resulting mask. Grid, lighting and shader setters forward their
 * values straight to the native object without storing them. The object is created in the
 * constructor and freed by DisposeObject; calls after that receive a null pointer.
 */
using ManagedFramework;
using CSharpFramework.Scene;
using CSharpFramework.Math;

namespace VisionManaged
{
	/// <summary>
	/// EngineInstanceMobileWater is a wrapper class around VMobileWater
	/// </summary>
	public class EngineInstanceMobileWater : IEngineInstanceObject3D
	{
		/// <summary>
		/// Defaults to false, so the water gets a zero mask on the first UpdateVisibleStatus until
		/// SetVisible(true) is called.
		/// </summary>
		private bool m_bVisible;
		private uint m_uiVisibilityBitMask;
		private unsafe VMobileWater* m_pMobileWater;

		public unsafe EngineInstanceMobileWater()
		{
			m_pMobileWater = VisionEngine.New<VMobileWater>();
		}

		public override unsafe void DisposeObject()
		{
			VisionEngine.Delete(m_pMobileWater);
			m_pMobileWater = null;
		}

		public override unsafe void* GetObject3D()
		{
			return m_pMobileWater;
		}

		public override void SetVisible(bool bStatus)
		{
			m_bVisible = bStatus;
			UpdateVisibleStatus();
		}

		public virtual void SetVisibleBitmask(uint uiMask)
		{
			m_uiVisibilityBitMask = uiMask;
			UpdateVisibleStatus();
		}

		public override unsafe bool OnExport(SceneExportInfo info)
		{
			VArchive* Ar = (VArchive*) info.NativeShapeArchivePtr.ToPointer();
			ManagedModule.Vision_SerializeAsVisBaseEntity(Ar, (VTypedObject*)m_pMobileWater);
			return true;
		}

		public override void SetScaling(float x, float y, float z) { }

		public unsafe void UpdateVisibleStatus()
		{
			// A hidden object gets mask 0 while the stored mask is kept, so showing it again
			// restores that mask.
			uint uiVis = (m_bVisible) ? m_uiVisibilityBitMask : 0;
			ManagedModule.Vision_VisBaseEntity_cl_SetVisibleBitmask(m_pMobileWater, uiVis);
		}
		
		public unsafe void UpdateStaticLighting()
		{
			ManagedModule.Vision_VMobileWater_UpdateStaticLighting(m_pMobileWater);
		}

		public unsafe void SetGridCellSize(float x, float y)
		{
			ManagedModule.Vision_VMobileWater_SetGridCellSize(m_pMobileWater, x, y);
		}

		public unsafe void SetUseRadialGrid(bool bValue)
		{
			ManagedModule.Vision_VMobileWater_SetUseRadialGrid(m_pMobileWater, bValue);
		}

		public unsafe void SetShaderEffect(ShaderEffectConfig fxConfig)
		{
			// Converts the editor shader configuration into a compiled native effect before
			// handing it to the water object.
			VCompiledEffect* pEffect = (VCompiledEffect*) ConversionUtils.GetShaderEffect(fxConfig, true, true);
			ManagedModule.Vision_VMobileWater_SetShaderEffect(m_pMobileWater, pEffect);
		}

		public unsafe void SetUseStaticLighting(bool bValue)
		{
			ManagedModule.Vision_VMobileWater_SetUseStaticLighting(m_pMobileWater, bValue);
		}
	}
}
