using CSharpFramework.Scene;
using ManagedFramework;
using CSharpFramework.Math;
using CSharpFramework;


namespace VisionManaged
{
	/// <summary>
	/// Engine instance of a box in which the light grid is computed in more detail
	/// </summary>
	public class EngineInstanceLightGridDetailBox : IEngineInstanceObject3D
	{
	}
}
