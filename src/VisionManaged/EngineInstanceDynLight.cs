/*
 * Wraps a native light source so that editor settings reach the engine and the light can be
 * written to a scene export. Most setters store a value in a field and then push it to the native
 * light, often through UpdateVisibleStatus or UpdateAnimation. Those two re-send the visibility
 * mask, static flag, multiplier and animation settings together. The native light is allocated in
 * the constructor and freed by DisposeObject, after which most methods find a null pointer and do
 * nothing. A light is always serialized unless it is marked static; then it is written only when
 * triggered, animated or forced.
 */
using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Scene;
using CSharpFramework.Math;
using System.Diagnostics;


namespace VisionManaged
{
	/// <summary>
	/// Flag values can be combined, so Distance | Area gives 3.
	/// </summary>
	[System.Flags]
	public enum CoronaScaleModeFlags_e
	{
		None = 0,
		Distance = 1,
		Area = 2,
	}

	/// <summary>
	/// EngineInstanceDynLight is a wrapper class around VisLightSource_cl
	/// </summary>
	public partial class EngineInstanceDynLight : IEngineInstanceObject3D
	{
		public enum LightAttenuationType_e
		{
			ATTEN_CUSTOM = 1,
			ATTEN_1OVERX = 0,
		};

		private uint m_iColor;
		private float m_fRadius;
		private float m_fMultiplier;
		private uint m_iVisibleBitmask;
		private bool m_bAnimated;
		private bool m_bSceneAnimated;
		private bool m_bEnabled;
		private bool m_bShowCorona;
		private bool m_bExportAsStatic;
		private bool m_bPreviewStatic;
		private bool m_bExportWhenNotRelevant;

		private float m_fAnimTime;
		private float m_fAnimPhase;

		private float m_fCoronaScale;
		private bool m_bRemoveLightAfterAnim;
		private CoronaScaleModeFlags_e m_eCoronaFlags;
		private unsafe VString* m_pColorLookUpFile;

		private unsafe VisLightSource_cl* m_pLight;

		public unsafe EngineInstanceDynLight()
		{
			m_bEnabled = true;
			// All bits are set, so an enabled light is shown everywhere until SetVisibleBitmask
			// narrows the mask.
			m_iVisibleBitmask = 0xffffffff;
			m_fMultiplier = 1.0f;
			m_pLight = VisionEngine.New<VisLightSource_cl>();
			// Pushes the initial enabled mask and the non-static flag to the freshly created
			// native light.
			UpdateVisibleStatus();
		}

		public override unsafe void DisposeObject()
		{
			VisionEngine.Delete(m_pLight);
			m_pLight = null;
		}

		public override void SetVisible(bool bStatus)
		{
			m_bEnabled = bStatus;
			UpdateVisibleStatus();
		}


		public override void SetScaling(float x, float y, float z) { }

		public override bool GetLocalBoundingBox(ref BoundingBox bbox)
		{
			// The box is a fixed 60-unit cube around the origin, scaled by the global unit
			// scaling; with scaling 1 it spans -30 to 30 on each axis.
			float tick = 30.0f * EditorManager.Settings.GlobalUnitScaling;
			bbox.Set(-tick, -tick, -tick, tick, tick, tick);
			return true;
		}

		public override unsafe bool OnExport(SceneExportInfo info)
		{
			// After DisposeObject nothing is written, but the export still counts as successful.
			if (m_pLight == null)
				return true;
			Debug.Assert(m_pLight != null);

			VArchive* Ar = (VArchive*) info.NativeShapeArchivePtr.ToPointer();

			if (m_bExportAsStatic)
			{
				// we have the option to export lights only when we expect they are relevant
				bool exportLight = m_bExportWhenNotRelevant;

				if (ManagedModule.Vision_VisLightSource_cl_TriggeredBy(m_pLight))
					exportLight = true;
				if (m_bAnimated)
					exportLight = true;

				if (exportLight)
				{
					UpdateAnimation();
					ManagedModule.Vision_VisLightSource_cl_SetStatic
						(m_pLight, m_bExportAsStatic);
					ManagedModule.Vision_SerializeAsVisBaseEntity
						(Ar, (VTypedObject*)m_pLight);

					UpdateVisibleStatus();
				}

				return true;
			}

			// Lights that are not exported as static are serialized unconditionally.
			ManagedModule.Vision_SerializeAsVisBaseEntity(Ar, (VTypedObject*)m_pLight);

			return true;
		}

		public override unsafe void* GetObject3D()
		{
			return m_pLight;
		}

		public void SetAnimateScene(bool bStatus)
		{
			m_bSceneAnimated = bStatus;
			UpdateAnimation();
		}

		public unsafe void UpdateVisibleStatus()
		{
			if (m_pLight == null)
				return;
			// Disabling sends a zero mask but keeps m_iVisibleBitmask, so re-enabling restores the
			// previous mask.
			uint iVis = (m_bEnabled) ? m_iVisibleBitmask : 0;
			ManagedModule.Vision_VisBaseEntity_cl_SetVisibleBitmask(m_pLight, iVis);

			// In the editor the light is static only when it is exported as static and
			// preview-static is off; for example, export true with preview true gives false.
			ManagedModule.Vision_VisLightSource_cl_SetStatic
				(m_pLight, m_bExportAsStatic && !m_bPreviewStatic);

			UpdateAnimation();
		}

		public unsafe void SetIntensity(float fRadius)
		{
			m_fRadius = fRadius;
			if (m_pLight != null)
				ManagedModule.Vision_VisLightSource_cl_SetRadius
					(m_pLight, m_fRadius);
		}

		public void SetCastShadows(bool bWorld, bool bModel) { }

		public unsafe void SetInfluenceBitMasks(int iWorld, int iObject)
		{
			if (m_pLight != null)
				ManagedModule.Vision_VisLightSource_cl_SetInfluenceBitmasks(
					m_pLight, (uint)iWorld, (uint)iObject);
		}

		public void SetVisibleBitmask(uint iMask)
		{
			m_iVisibleBitmask = iMask;
			UpdateVisibleStatus();
		}

		public unsafe void SetMultiplier(float fMultiplier)
		{
			m_fMultiplier = fMultiplier;
			if (m_pLight != null)
				ManagedModule.Vision_VisLightSource_cl_SetMultiplier(
					m_pLight, m_fMultiplier);

			UpdateAnimation();
		}

		public unsafe void SetFadeDistances(float fFadeStart, float fFadeEnd)
		{
			if (m_pLight != null)
				ManagedModule.Vision_VisLightSource_cl_SetFadeRange(m_pLight, fFadeStart, fFadeEnd);
		}

		public unsafe void SetTriggered(bool bStatus)
		{
			// The native call flips the trigger link rather than setting it, so it is called only
			// when the current state (1 or 0) differs from the requested one.
			if (m_pLight != null &&
				ManagedModule.Vision_VisLightSource_cl_IsTriggered(m_pLight) != (bStatus ? 1 : 0))
				ManagedModule.Vision_VisLightSource_cl_ToggleTriggeredLink(m_pLight);
		}

		public unsafe void SetUseSpecular(bool bSpecular)
		{
			if (m_pLight != null)
				ManagedModule.Vision_VisLightSource_cl_SetUseSpecular(m_pLight, bSpecular);
		}

		public void SetAnimationTiming(float fTime)
		{
			m_fAnimTime = fTime;
			UpdateAnimation();
		}

		public void SetAnimationPhase(float fPhase)
		{
			m_fAnimPhase = fPhase;
			UpdateAnimation();
		}

		public void SetRemoveLightWhenFinished(bool bState)
		{
			m_bRemoveLightAfterAnim = bState;
			UpdateAnimation();
		}

		public void SetExportAsStatic(bool bStatus)
		{
			m_bExportAsStatic = bStatus;
			UpdateVisibleStatus();
		}

		public void SetPreviewStatic(bool bStatus)
		{
			m_bPreviewStatic = bStatus;
			UpdateVisibleStatus();
		}
		public void SetUsePreviewShadowComponent(bool bStatus) { }

		/// <summary>
		/// Only stored here; it takes effect at the next OnExport.
		/// </summary>
		public void SetExportWhenNotRelevant(bool bStatus)
		{
			m_bExportWhenNotRelevant = bStatus;
		}


		/// <summary>
		/// Re-sends the multiplier together with the animation parameters, so each setter that
		/// routes here leaves both in step with the fields.
		/// </summary>
		public unsafe void UpdateAnimation()
		{
			if (m_pLight == null)
				return;
			ManagedModule.Vision_VisLightSource_cl_SetMultiplier(m_pLight, m_fMultiplier);
			m_pLight->SetAnimation(m_bAnimated, m_fAnimTime, m_fAnimPhase, m_bRemoveLightAfterAnim);
		}

		public unsafe void ResetStaticGeometryInstanceList()
		{
			if (m_pLight != null)
				ManagedModule.Vision_VisLightSource_cl_ResetStaticGeometryInstanceList(m_pLight);
		}
	}
}
