/*
 * Checks that InitManagedModule marks the engine plugin initialized and adds it to the loaded
 * plugins, and that DeInitManagedModule undoes both.
 */
using VisionManaged;
using Xunit;

namespace VisionManaged.Tests
{
  public unsafe class ManagedModuleTests
  {
    [Fact]
    public void InitRegistersThePluginWithTheEngineAndDeInitRemovesIt()
    {
      IVisPlugin_cl* plugin = ManagedModule.GetEnginePlugin_VisionEnginePlugin();

      ManagedModule.InitManagedModule();
      Assert.True(plugin->m_bInitialized);
      Assert.Contains((System.IntPtr)plugin, VisionEngine.LoadedPlugins);

      ManagedModule.DeInitManagedModule();
      Assert.False(plugin->m_bInitialized);
      Assert.DoesNotContain((System.IntPtr)plugin, VisionEngine.LoadedPlugins);
    }
  }
}
