/*
 * Wraps a native prefab instance that owns a native copy of the prefab file name. Visibility
 * settings are only stored in fields and are not sent to the engine. Export writes the instance
 * only after SetExportInstance(true), since export is off by default. DisposeObject frees the name
 * string and then the instance, and repeat calls return early.
 */
using ManagedFramework;
using CSharpFramework.Scene;
using CSharpFramework.Math;
using CSharpFramework;
using System.Diagnostics;

namespace VisionManaged
{
	/// <summary>
	/// EngineInstancePrefab is a wrapper around VPrefabInstance.
	/// </summary>
	public class EngineInstancePrefab : IEngineInstanceObject3D
	{
		private unsafe VPrefabInstance* m_instance;
		private bool m_bVisible;
		private uint m_iVisibleBitmask;
		private bool m_bExport;

		public unsafe EngineInstancePrefab(string prefabFile)
		{
			m_instance = VisionEngine.New<VPrefabInstance>();
			m_instance->m_szPrefabFile = VisionEngine.NewString(prefabFile);
		}

		public override unsafe void DisposeObject()
		{
			if (m_instance == null)
				return;
			// The name string is reached through the instance, so it has to be freed before the
			// instance itself is deleted.
			VisionEngine.Delete(m_instance->m_szPrefabFile);
			VisionEngine.Delete(m_instance);
			m_instance = null;
		}

		public override unsafe void* GetObject3D()
		{
			return m_instance;
		}

		public override void SetVisible(bool bStatus)
		{
			m_bVisible = bStatus;
		}

		public virtual void SetVisibleBitmask(uint iMask)
		{
			m_iVisibleBitmask = iMask;
		}

		public override void SetScaling(float x, float y, float z) { }


		public override void TraceShape(CSharpFramework.Shapes.Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
		{
		}

		public override bool GetLocalBoundingBox(ref BoundingBox bbox)
		{
			return false;
		}

		public override unsafe bool OnExport(SceneExportInfo info)
		{
			if (m_bExport)
			{
				Debug.Assert(m_instance != null);
				VArchive* Ar = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
				ManagedModule.Vision_SerializeAsVisBaseEntity(Ar, (VTypedObject*)m_instance);
			}

			return true;
		}

		public void SetExportInstance(bool exportInstance)
		{
			m_bExport = exportInstance;
		}

		public bool GetExportInstance()
		{
			return m_bExport;
		}
	}
}
