/*
 * Extends the light grid detail box with two display flags, grid and indicators, which start off;
 * the setters only store them, and nothing here forwards them to the engine.
 */
using CSharpFramework.Scene;
using ManagedFramework;
using CSharpFramework.Math;
using CSharpFramework;


namespace VisionManaged
{
	public class EngineInstanceLightGridBoundingBox : EngineInstanceLightGridDetailBox
	{
		public bool m_bDisplayGrid;
		public bool m_bDisplayIndicators;

		public EngineInstanceLightGridBoundingBox()
		{
				m_bDisplayGrid = false;
				m_bDisplayIndicators = false;
		}

		public void SetDisplayGrid(bool bStatus)
		{
			m_bDisplayGrid = bStatus;
		}

		public void SetDisplayIndicators(bool bStatus)
		{
			m_bDisplayIndicators = bStatus;
		}
	}
}
