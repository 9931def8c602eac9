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
	public enum TriggerShape_e
	{
		BOX = 0,
		SPHERE = 1,
	}

	[System.Flags]
	public enum TriggerBoxObserverFlags_e
	{
		None = 0,
		Entities = 1,
		Camera = 2,
	}

	public partial class EngineInstanceTriggerBox : IEngineInstanceObject3D
	{
		protected float                             _x, _y, _z;
		protected float                             _bx, _by, _bz;

		unsafe protected TriggerBoxEntity_cl *      m_pEntity = null;
		unsafe protected TriggerBoxEntityWeakPtr *  m_pEntityWP = null;
		protected TriggerShape_e                    m_eShapeType = TriggerShape_e.BOX;

		override public void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus) { }
		override public void SetPosition(float x, float y, float z) 
		{
			base.SetPosition(x,y,z);
			_x = x;
			_y = y;
			_z = z;
			UpdateAbsBox();
		}

		override public void SetOrientation(float yaw, float pitch, float roll) 
		{
			base.SetOrientation(yaw,pitch,roll);
			UpdateAbsBox();
		}

		override public void SetScaling(float x, float y, float z) { }

		unsafe override public void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
		{
			GetTriggerEntity();
		}

		override public bool GetLocalBoundingBox(ref BoundingBox bbox) { return false; }

		override unsafe public bool OnExport(SceneExportInfo info) {
            byte success = (GetTriggerEntity()!=null)?(byte)1:(byte)0;
            Debug.Assert(success!=0);

			// serialize entity
			VArchive* ar = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
            Vision.V_Serialize(ar,(VTypedObject*)GetTriggerEntity());
			return true;
		}

		unsafe override public void* GetObject3D() { 
            return GetTriggerEntity(); 
        }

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

		unsafe public void SetDestroyOnTrigger([MarshalAs(UnmanagedType.U1)] bool bState) 
		{
            if (GetTriggerEntity()!=null) 
                *((bool*)GetTriggerEntity() + 717) = bState;
		}

		unsafe public TriggerBoxEntity_cl* GetTriggerEntity()
		{
			return m_pEntityWP == null ? null : m_pEntityWP->GetPtr();
		}

		unsafe protected void UpdateAbsBox()
		{
		}

		unsafe public void SetEnabled([MarshalAs(UnmanagedType.U1)] bool bEnabled)
		{
            if (GetTriggerEntity()!=null)
                TriggerBoxEntity_cl.SetEnabled(GetTriggerEntity(), bEnabled);
		}
	}
}
