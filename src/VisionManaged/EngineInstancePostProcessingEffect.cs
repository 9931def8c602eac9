using System;
using CSharpFramework;
using CSharpFramework.Math;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using CSharpFramework.DynamicProperties;


namespace VisionManaged
{
	public class EngineInstancePostProcessingEffect : IEngineShapeInstance
	{
		public EngineInstancePostProcessingEffect()
		{
		}

		public override void DisposeObject() { }

		public override IntPtr GetNativeObject()
		{
			IntPtr nullPtr = new IntPtr(0);
			return nullPtr;
		}

		public override void SetVisible(bool bStatus) { }
		public override void SetPosition(float x, float y, float z) { }
		public override void SetOrientation(float yaw, float pitch, float roll) { }
		public override void SetScaling(float x, float y, float z) { }

		public override void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
		{
		}

		public override bool GetLocalBoundingBox(ref BoundingBox bbox)
		{
			return false;
		}

		public override bool OnExport(SceneExportInfo info)
		{
			return true;
		}

		public bool SetClassName(string className)
		{
			bool res = true;
			return res;
		}

		public void SetKey(string sKey)
		{
		}
		public static DynamicPropertyCollectionType GetClassPropertyType(DynamicPropertyManager manager, string className)
		{
			return null;
		}

		public void SetVariable(string varName, string varValue)
		{
		}
		public void SetAllVariables(DynamicPropertyCollection pProperties)
		{
		}
		public void Activate()
		{
		}
		public void Deactivate()
		{
		}
		public bool IsActivated()
		{
			return m_bActivated;
		}
		public static void DeactivateAll()
		{
		}

		bool m_bActivated;
	}
}
