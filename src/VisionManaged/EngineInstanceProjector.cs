/*
 * Wraps a native projected wallmark that the constructor creates and DisposeObject deletes, and
 * almost every setter forwards straight to a Vision.Wallmarks_* call on that pointer. Because
 * those calls use the pointer without a null check, they must not follow DisposeObject. The cone
 * angles are also kept in managed fields, which seed the native object at construction. Export
 * serializes the native wallmark into the scene archive, scaling is ignored, and the bounding box
 * is a fixed scaled cube.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CSharpFramework;
using CSharpFramework.Shapes;
using ManagedFramework;
using CSharpFramework.Scene;
using VisionManaged;
using CSharpFramework.Math;

namespace VisionManaged
{
	public class EngineInstanceProjector : IEngineShapeInstance
	{
		/// <summary>
		/// Managed copies of the cone angles; the constructor pushes these defaults to the native
		/// object and SetConeAngles keeps them in step.
		/// </summary>
		private float                            m_fAngleX = 45.0f;
		private float                            m_fAngleY = 45.0f;

		unsafe private VProjectedWallmark * m_pWallmark;

		unsafe public EngineInstanceProjector()
		{
			// The wallmark is created first because the very next call configures it.
			m_pWallmark = VisionEngine.New<VProjectedWallmark>();
			Vision.Wallmarks_SetConeAngles(m_pWallmark, m_fAngleX, m_fAngleY);
		}

		unsafe override public void DisposeObject()
		{
			// Nulling the pointer after deletion makes GetNativeObject return a zero handle
			// instead of a dangling one.
			VisionEngine.Delete(m_pWallmark);
			m_pWallmark = null;
		}

		override public unsafe IntPtr GetNativeObject() 
		{
			return new IntPtr(m_pWallmark);
		}

		unsafe public VisTypedEngineObject_cl *GetNativeProjector() 
		{
			return (VisTypedEngineObject_cl *)m_pWallmark;
		}

		unsafe override public void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus) 
		{
			// Visible maps to a mask with all bits set and hidden to 0.
			uint iFlags = (bStatus) ? 0xFFFFFFFFu : 0;
			Vision.Wallmarks_Show(m_pWallmark, iFlags);
		}

		unsafe override public void SetPosition(float x, float y, float z) 
		{
			Vision.Wallmarks_SetPosition(m_pWallmark, x, y, z);
		}

		unsafe override public void SetOrientation(float yaw, float pitch, float roll) 
		{
			Vision.Wallmarks_SetOrientation(m_pWallmark, yaw, pitch, roll);
		}

		override public void SetScaling(float x, float y, float z) 
		{
		}

		unsafe override public void SetUniqueID(ulong iID) 
		{
			// The ulong is reinterpreted as long, so IDs above long.MaxValue arrive as negative
			// values with the same bits.
			Vision.Engine_SetUniqueID((VisTypedEngineObject_cl *)m_pWallmark, (long)iID);
		}

		override public bool GetLocalBoundingBox(ref BoundingBox bbox)
		{
			// Half-size 30 times the unit scaling, e.g. a scaling of 2 gives extents of ±60.
			float size=30.0f * EditorManager.Settings.GlobalUnitScaling;    
			bbox.Set(-size,-size,-size,size,size,size);
			return true;
		}

		override unsafe public bool OnExport(SceneExportInfo info) 
		{
			// Export needs a live wallmark; the assert only fires in debug builds.
			System.Diagnostics.Debug.Assert(m_pWallmark != null);

			// serialize entity
			VArchive * ar = (VArchive *)info.NativeShapeArchivePtr.ToPointer();
			// The native object writes itself into the archive that the export info points to.
			Vision.V_Serialize(ar, (VTypedObject *)m_pWallmark);
			return true;
		}

		unsafe public void SetInfluenceBitmask(uint iMask)
		{
			Vision.Wallmarks_SetInfluenceBitmask(m_pWallmark, iMask);
		}

		unsafe public void SetConeAngles(float fAngleX, float fAngleY)
		{
			Vision.Wallmarks_SetConeAngles(m_pWallmark, fAngleX, fAngleY);
			// The cache is updated after the native call so both hold the same angles.
			m_fAngleX = fAngleX;
			m_fAngleY = fAngleY;
		}

		unsafe public void SetTransparency(TransparencyType transp)
		{
			Vision.Wallmarks_SetTransparencyType(m_pWallmark, transp);
		}

		unsafe public void SetLength(float fLen)
		{
			Vision.Wallmarks_SetLength(m_pWallmark, fLen);
		}

		unsafe public void SetFadeOutRange(float fLen)
		{
			Vision.Wallmarks_SetFadeOutRange(m_pWallmark, fLen);
		}

		unsafe public void SetLightmapped([MarshalAs(UnmanagedType.U1)] bool bStatus)
		{
			// The native call takes an int, so the flag is passed as 1 or 0.
			Vision.Wallmarks_EnableLightmapping(m_pWallmark, bStatus ? 1 : 0);
		}

		unsafe public void SetGeometryTypeMask(GeometryTypeMask iMask)
		{
			Vision.Wallmarks_SetGeometryTypeMask(m_pWallmark, (int)iMask);
		}

		unsafe public void SetFarClipDistance(float fDist)
		{
			Vision.Wallmarks_SetFarClipDistance(m_pWallmark, fDist);
		}

		unsafe public void SetCustomShaderEffect(ShaderEffectConfig fxConfig)
		{
			// The compiled effect for the config is looked up and set as the wallmark's custom
			// effect.
			VCompiledEffect *pfx = (VCompiledEffect *)ConversionUtils.GetShaderEffect(fxConfig, true, false);
			Vision.Wallmarks_SetCustomEffect(m_pWallmark, pfx);
		}

		override public bool SupportsComponents { get { return true; } }

	}
}
