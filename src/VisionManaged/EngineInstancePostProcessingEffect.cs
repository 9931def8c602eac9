/*
 * Manages a native post-processing component chosen by class name, and tracks every live instance
 * in a static list so DeactivateAll can switch them all off. The native component exists only
 * after SetClassName creates it, and each later call replaces it. Key and variable setters write
 * straight into the component and do nothing while none exists. Activation state is kept in
 * m_bActivated as well, so it survives a class change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CSharpFramework;
using CSharpFramework.Math;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using CSharpFramework.DynamicProperties;


namespace VisionManaged
{
	public unsafe class EngineInstancePostProcessingEffect : IEngineShapeInstance
	{
		/// <summary>
		/// Instances enter in the constructor and leave only in DisposeObject; an instance that is
		/// never disposed stays listed.
		/// </summary>
		static List<EngineInstancePostProcessingEffect> s_instances = new List<EngineInstancePostProcessingEffect>();
		VPostProcessingBaseComponent* m_pPostProcessor;

		public EngineInstancePostProcessingEffect()
		{
			s_instances.Add(this);
		}

		public override void DisposeObject()
		{
			VisionEngine.Delete(m_pPostProcessor);
			m_pPostProcessor = null;
			s_instances.Remove(this);
		}

		public override IntPtr GetNativeObject()
		{
			return new IntPtr(m_pPostProcessor);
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
			VisionEngine.Delete(m_pPostProcessor);
			m_pPostProcessor = VisionEngine.CreatePostProcessor(className);
			res = m_pPostProcessor != null;
			// The flag is cleared before Activate, so if the new component is null Activate
			// returns early and the instance ends up reported as inactive.
			if (m_bActivated)
			{
				m_bActivated = false;
				Activate();
			}
			return res;
		}

		public void SetKey(string sKey)
		{
			if (m_pPostProcessor != null)
				m_pPostProcessor->m_szKey = VisionEngine.NewString(sKey);
		}
		public static DynamicPropertyCollectionType GetClassPropertyType(DynamicPropertyManager manager, string className)
		{
			return manager.GetCollectionType(className);
		}

		public void SetVariable(string varName, string varValue)
		{
			if (m_pPostProcessor != null)
				m_pPostProcessor->Variables[varName] = varValue;
		}
		public void SetAllVariables(DynamicPropertyCollection pProperties)
		{
			// Values are formatted with the invariant culture, so 0.5f becomes "0.5" whatever the
			// system locale is.
			foreach (KeyValuePair<string, object> prop in pProperties.Values)
				SetVariable(prop.Key, Convert.ToString(prop.Value, CultureInfo.InvariantCulture));
		}
		public void Activate()
		{
			if (m_pPostProcessor == null)
				return;
			m_pPostProcessor->m_bActive = true;
			m_bActivated = true;
		}
		public void Deactivate()
		{
			if (m_pPostProcessor != null)
				m_pPostProcessor->m_bActive = false;
			// The flag is cleared even when no component exists, which keeps IsActivated
			// consistent with DeactivateAll.
			m_bActivated = false;
		}
		public bool IsActivated()
		{
			return m_bActivated;
		}
		public static void DeactivateAll()
		{
			foreach (EngineInstancePostProcessingEffect fx in s_instances)
				if (fx.m_bActivated)
					fx.Deactivate();
		}

		bool m_bActivated;
	}
}
