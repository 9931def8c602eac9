using System.Windows.Forms;
using System.Diagnostics;

using CSharpFramework;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using CSharpFramework.Properties.Attributes;
using CSharpFramework.Serialization;
using CSharpFramework.DlgPickItemPlugins;
using CSharpFramework.Math;
using ManagedFramework;
using System.Runtime.InteropServices;

namespace VisionManaged
{
  public class EngineInstanceCustomVolumeObject : IEngineInstanceObject3D
  {
    public enum VUpdateType_e
    {
      VUT_UPDATE_LOCAL_VERTEX_POSITIONS = 0,
      VUT_UPDATE_RETRIANGULATE          = 1
    };

    float m_fHeight;
    bool m_bHasCustomMesh;
    bool m_bReverseWinding;
    bool m_bValid;

    CSharpFramework.Shapes.Shape3D m_pOwnerShape;
    unsafe VCustomVolumeObject* m_pCustomVolumeEntity;
    unsafe StaticMeshObjectPtr* m_pspEditorStaticMesh;
    unsafe LightClippingVolumeRenderMeshPtr* m_pspLightClippingVolumeDisplayMesh;

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe override bool OnExport(SceneExportInfo info)
    {
      Debug.Assert(m_pCustomVolumeEntity != null);
      unsafe
      {
        VArchive* pArchive = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
        pArchive->WriteObject((VTypedObject*)m_pCustomVolumeEntity);  
        return true;
      }
    }

    public unsafe override void* GetObject3D()
    {
      return m_pCustomVolumeEntity;
    }

    public override void SetVisible([MarshalAs(UnmanagedType.U1)] bool value)
    {
    }
    
    public void OnCreationFinished()
    {
      if (!m_bHasCustomMesh)
        InitStaticMesh();
    }

    public unsafe string CheckIsStaticMeshValid()
    {
      if (m_pCustomVolumeEntity->GetStaticMesh() == null)
        return "Static mesh could not be loaded";

      if (((VBaseMesh*)m_pCustomVolumeEntity->GetStaticMesh())->GetSubmeshCount() != 1)
        return string.Format("If a static mesh is used as a volume it may only contain exactly 1 submesh. The given static mesh contains {0} submeshes", ((VBaseMesh*)m_pCustomVolumeEntity->GetStaticMesh())->GetSubmeshCount());

      if (((VBaseMesh*)m_pCustomVolumeEntity->GetStaticMesh())->GetMeshBuffer()->GetPrimitiveType() != VisMeshBuffer_cl.MB_PrimitiveType_e.MESHBUFFER_PRIMTYPE_INDEXED_TRILIST)
        return "Static meshes used for volumes have to consist of indexed triangles";

      return null;
    }

    public float GetHeight()
    {
      return m_fHeight;
    }

    public void SetHeight(float fValue)      
    {
      m_fHeight = fValue;
      UpdateStaticMesh(VUpdateType_e.VUT_UPDATE_LOCAL_VERTEX_POSITIONS);
    }

    public void InitStaticMesh()
    {
    }

    public void UpdateStaticMesh(VUpdateType_e eUpdateType)
    {
    }
  }
}
