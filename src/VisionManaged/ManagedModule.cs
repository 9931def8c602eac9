/*
 * Starts up and shuts down the engine plugin for this module; both methods fetch the same plugin
 * object and pass it to its init or deinit entry point.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.Timers;


using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using CSharpFramework.Serialization;
using CSharpFramework.Dialogs;
using CSharpFramework.Visitors;
using CSharpFramework.Actions;
using CSharpFramework.Math;
using CSharpFramework.Controls;
using CSharpFramework.BaseTypes;
using CSharpFramework.DynamicProperties;
using CSharpFramework.Contexts;
using CSharpFramework.View;
using CSharpFramework.UndoRedo;
using CSharpFramework.Layers;
using VisionManaged;


namespace VisionManaged
{
	public partial class ManagedModule
	{
		public static unsafe void InitManagedModule()
		{
			ManagedModule.Vision_EnginePlugin_InitMethod(ManagedModule.GetEnginePlugin_VisionEnginePlugin());
		}
		public static unsafe void DeInitManagedModule()
		{
			ManagedModule.Vision_EnginePlugin_DeInitMethod(ManagedModule.GetEnginePlugin_VisionEnginePlugin());
		}

	}
}
