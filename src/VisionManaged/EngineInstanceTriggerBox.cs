/*
 * Wraps a native trigger entity, reached through a weak pointer that the constructor sets up and
 * DisposeObject frees. GetTriggerEntity returns null once disposed, and most methods check for
 * that before touching the entity. Position and shape sizes are cached in fields, and each change
 * to position, orientation or dimensions rebuilds the entity's world-space volume in UpdateAbsBox.
 * That volume is either a sphere or the axis-aligned box that encloses the rotated box. Export
 * serializes the entity into the scene archive.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CSharpFramework;
using CSharpFramework.Shapes;
using ManagedFramework;
using CSharpFramework.Scene;
using CSharpFramework.Math;

namespace VisionManaged
{
	/// <summary>
	/// Chooses what UpdateAbsBox builds: box extents from _bx, _by, _bz, or a sphere with _bx as
	/// radius.
	/// </summary>
	public enum TriggerShape_e
	{
		BOX = 0,
		SPHERE = 1,
	}

	/// <summary>
	/// Combinable bits, e.g. Entities | Camera = 3, passed on as an int by SetObserverFlags.
	/// </summary>
	[System.Flags]
	public enum TriggerBoxObserverFlags_e
	{
		None = 0,
		Entities = 1,
		Camera = 2,
	}

	public partial class EngineInstanceTriggerBox : IEngineInstanceObject3D
	{
		/// <summary>
		/// World position cached by SetPosition; UpdateAbsBox uses it as the centre of the volume.
		/// </summary>
		protected float                             _x, _y, _z;
		/// <summary>
		/// Half extents of the box; for a sphere only _bx is read, as the radius.
		/// </summary>
		protected float                             _bx, _by, _bz;

		unsafe protected TriggerBoxEntity_cl *      m_pEntity = null;
		/// <summary>
		/// The entity is reached only through this weak pointer; GetTriggerEntity reads its target.
		/// </summary>
		unsafe protected TriggerBoxEntityWeakPtr *  m_pEntityWP = null;
		protected TriggerShape_e                    m_eShapeType = TriggerShape_e.BOX;

		unsafe public EngineInstanceTriggerBox()
		{
			m_pEntityWP = VisionEngine.New<TriggerBoxEntityWeakPtr>();
			m_pEntityWP->m_pTarget = (TriggerBoxEntity_cl*)VisionEngine.CreateEntity("TriggerBoxEntity_cl", null);
		}

		unsafe override public void DisposeObject()
		{
			// Makes a second dispose a no-op.
			if (m_pEntityWP == null)
				return;
			// The entity is deleted first, because it can only be reached through the weak pointer
			// deleted next.
			VisionEngine.Delete(GetTriggerEntity());
			VisionEngine.Delete(m_pEntityWP);
			m_pEntityWP = null;
		}

		override public void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus) { }
		override public void SetPosition(float x, float y, float z) 
		{
			// The cached centre must be set before UpdateAbsBox reads it.
			base.SetPosition(x,y,z);
			_x = x;
			_y = y;
			_z = z;
			UpdateAbsBox();
		}

		override public void SetOrientation(float yaw, float pitch, float roll) 
		{
			base.SetOrientation(yaw,pitch,roll);
			// Orientation is not cached here; UpdateAbsBox reads it back through GetOrientation,
			// so the base call has to come first.
			UpdateAbsBox();
		}

		override public void SetScaling(float x, float y, float z) { }

		unsafe override public void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
		{
			// The result is left unchanged, so tracing never reports a hit on this shape.
			GetTriggerEntity();
		}

		override public bool GetLocalBoundingBox(ref BoundingBox bbox) { return false; }

		override unsafe public bool OnExport(SceneExportInfo info) {
            Debug.Assert(GetTriggerEntity()!=null);

			// serialize entity
			VArchive* ar = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
            Vision.V_Serialize(ar,(VTypedObject*)GetTriggerEntity());
			return true;
		}

		unsafe override public void* GetObject3D() { 
            return GetTriggerEntity(); 
        }

		/// <summary>
		/// For SPHERE only x matters, as the radius; y and z are kept but unused by UpdateAbsBox.
		/// </summary>
		public void SetBoxDimensions(TriggerShape_e eType, float x, float y, float z) 
		{
			m_eShapeType = eType;
			_bx = x;
			_by = y;
			_bz = z;
			UpdateAbsBox();
		}

		unsafe public void SetObserverFlags(TriggerBoxObserverFlags_e flags)  
        {
            if (GetTriggerEntity()!=null) 
                TriggerBoxEntity_cl.SetObserverFlags(GetTriggerEntity(), (int)flags);
		}

		/// <summary>
		/// Writes the flag directly into the entity's memory at a fixed byte offset; does nothing
		/// when there is no entity.
		/// </summary>
		unsafe public void SetDestroyOnTrigger([MarshalAs(UnmanagedType.U1)] bool bState) 
		{
            if (GetTriggerEntity()!=null) 
                *((bool*)GetTriggerEntity() + 717) = bState;
		}

		unsafe public TriggerBoxEntity_cl* GetTriggerEntity()
		{
			// Null after DisposeObject, otherwise whatever the weak pointer currently yields.
			return m_pEntityWP == null ? null : m_pEntityWP->GetPtr();
		}

		unsafe protected void UpdateAbsBox()
		{
			TriggerBoxEntity_cl* pEntity = GetTriggerEntity();
			if (pEntity == null)
				return;
			// A sphere needs no rotation, so it returns early with centre and radius.
			if (m_eShapeType == TriggerShape_e.SPHERE)
			{
				pEntity->SetSphere(new hkvVec3(_x, _y, _z), _bx);
				return;
			}
			// the box (half extents _bx, _by, _bz) turned by the orientation, as an axis-aligned box
			Vector3F o = new Vector3F();
			GetOrientation(ref o);
			Matrix3F r = Matrix3F.FromEuler(o.X, o.Y, o.Z);
			// Each world half extent sums the absolute rotation entries of its row times the local
			// half extents. A 45° turn about Z with halves 2, 1, 1 gives ex = ey ≈ 0.707 × (2 + 1)
			// ≈ 2.12 and ez = 1; no rotation leaves them unchanged.
			float ex = System.Math.Abs(r.M11) * _bx + System.Math.Abs(r.M12) * _by + System.Math.Abs(r.M13) * _bz;
			float ey = System.Math.Abs(r.M21) * _bx + System.Math.Abs(r.M22) * _by + System.Math.Abs(r.M23) * _bz;
			float ez = System.Math.Abs(r.M31) * _bx + System.Math.Abs(r.M32) * _by + System.Math.Abs(r.M33) * _bz;
			hkvAlignedBBox box = new hkvAlignedBBox();
			// The enclosing box is centred on the cached position.
			box.m_vMin = new hkvVec3(_x - ex, _y - ey, _z - ez);
			box.m_vMax = new hkvVec3(_x + ex, _y + ey, _z + ez);
			pEntity->SetAbsBox(box);
		}

		unsafe public void SetEnabled([MarshalAs(UnmanagedType.U1)] bool bEnabled)
		{
            // Silently ignored when the entity is gone.
            if (GetTriggerEntity()!=null)
                TriggerBoxEntity_cl.SetEnabled(GetTriggerEntity(), bEnabled);
		}
	}
}
