using CSharpFramework;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using CSharpFramework.Serialization;
using CSharpFramework.Math;
using ManagedFramework;

namespace VisionManaged
{
	/// <summary>
	/// Engine instance class for the VisibilityObject shape
	/// </summary>
	public partial class EngineInstanceVisibilityObject : IEngineInstanceObject3D
	{
		/// <summary>
		/// These values are combined and passed unchanged to SetVisTestFlags.
		/// </summary>
		private const int VOFLAGS_TESTFRUSTUM = 1;
		private const int VOFLAGS_TESTHOCCLUSION = 2;
		private const int VOFLAGS_TESTPORTALS = 4;
		private const int VOFLAGS_TESTFARNEARPLANE = 8;
		private const int VOFLAGS_ACTIVE = 256;

		unsafe VisVisibilityObject_cl *m_pVisObj;

		/// <summary>
		/// Created here, so m_pVisObj is non-null until DisposeObject.
		/// </summary>
		public unsafe EngineInstanceVisibilityObject()
		{
			m_pVisObj = VisionEngine.New<VisVisibilityObject_cl>();
		}

		public override void DisposeObject()
		{
			unsafe
			{
				VisionEngine.Delete(m_pVisObj);
				m_pVisObj = null;
			}
		}

		/// <summary>
		/// Set visibility status of 3D object
		/// </summary>
		/// <param name="bStatus">visible status</param>
		public override void SetVisible(bool bStatus) {}

		/// <summary>
		/// Update position of native object
		/// </summary>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		/// <param name="z">z position</param>
		public override void SetPosition(float x, float y, float z)
		{		
			m_fCenterX = x; m_fCenterY = y; m_fCenterZ = z;
			UpdateBox();
		}

		/// <summary>
		/// Update orientation of native object
		/// </summary>
		/// <param name="yaw">yaw angle</param>
		/// <param name="pitch">pitch angle</param>
		/// <param name="roll">roll angle</param>
		public override void SetOrientation(float yaw, float pitch, float roll)
		{}

		/// <summary>
		/// Update scaling of native object
		/// </summary>
		/// <param name="x">x scale</param>
		/// <param name="y">y scale</param>
		/// <param name="z">z scale</param>
		public override void SetScaling(float x, float y, float z)
		{		}

		/// <summary>
		/// Shape queries this function to retrieve the local bounding box
		/// </summary>
		/// <param name="bbox">out parameter</param>
		/// <returns>true, if the shape can provide a local bounding box</returns>
		public override bool GetLocalBoundingBox(ref BoundingBox bbox)
		{
			// The box is centered on the origin and built from half extents.
			bbox.Set(-m_fBoxDimX,-m_fBoxDimY,-m_fBoxDimZ,m_fBoxDimX,m_fBoxDimY,m_fBoxDimZ);
			return true;
		}

		/// <summary>
		/// Export this object
		/// </summary>
		/// <param name="info"></param>
		public override bool OnExport(SceneExportInfo info)
		{			
			// are no assets, so just proceed
			return true;
		}

		/// <summary>
		/// The same object that GetVisibilityObject returns.
		/// </summary>
		unsafe public override void *GetObject3D() {return m_pVisObj;}

		unsafe public void SetTestFlags(bool bFrustum, bool bPortal, bool bHOCQ, float fNearClip, float fFarClip, bool bActive)
		{
			int iFlags = 0;

			if (bFrustum) iFlags |= VOFLAGS_TESTFRUSTUM;
			if (bPortal) iFlags |= VOFLAGS_TESTPORTALS;
			if (bHOCQ) iFlags |= VOFLAGS_TESTHOCCLUSION;
			if (bActive) iFlags |= VOFLAGS_ACTIVE;
			// Near/far testing is on when either distance is positive; both at zero leave it off.
			if (fFarClip > 0 || fNearClip > 0) iFlags |= VOFLAGS_TESTFARNEARPLANE;

			m_pVisObj->m_visData.SetNearClipDistance(fNearClip);
			m_pVisObj->m_visData.SetFarClipDistance(fFarClip);
			m_pVisObj->SetVisTestFlags(iFlags);
		}

		public unsafe VisVisibilityObject_cl *GetVisibilityObject(){return m_pVisObj;}

		/// <summary>
		/// The world box is the center plus or minus the half extents; orientation and scaling do
		/// not affect it.
		/// </summary>
		unsafe void UpdateBox()
		{
			hkvAlignedBBox box;
			box.m_vMin = new hkvVec3(m_fCenterX-m_fBoxDimX, m_fCenterY-m_fBoxDimY, m_fCenterZ-m_fBoxDimZ);
			box.m_vMax = new hkvVec3(m_fCenterX+m_fBoxDimX, m_fCenterY+m_fBoxDimY, m_fCenterZ+m_fBoxDimZ);
			m_pVisObj->SetWorldSpaceBoundingBox(box);
		}

		public void SetBoxDimensions(float dx, float dy, float dz)
		{
			// The stored values are half extents: dx 4 gives a box from the center minus 2 to the
			// center plus 2.
			m_fBoxDimX = dx*0.5f;
			m_fBoxDimY = dy*0.5f;
			m_fBoxDimZ = dz*0.5f;

			UpdateBox();
		}

		private float m_fCenterX;
		private float m_fCenterY;
		private float m_fCenterZ;

		private float m_fBoxDimX;
		private float m_fBoxDimY;
		private float m_fBoxDimZ;

	}
}
