/*
 * An editor volume backed by a native custom-volume object. Its mesh is either loaded from a named
 * static mesh file or generated from the owner shape's child shapes. A generated mesh is a prism:
 * the children's local positions form the outline, triangulated into bottom and top caps joined by
 * side walls, with the top raised by the height. Construct the object, then call
 * OnCreationFinished, which creates the generated mesh when no file was given. After that,
 * SetHeight only moves vertices, and retriangulation happens when requested or when the outline's
 * point count changes. CheckIsStaticMeshValid reports why a loaded mesh cannot serve as a volume.
 */
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;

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
    /// <summary>
    /// Local-positions updates only rewrite vertex positions. Retriangulate also rebuilds the
    /// vertex and index arrays.
    /// </summary>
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

    public unsafe EngineInstanceCustomVolumeObject(CSharpFramework.Shapes.Shape3D ownerShape, string customStaticMeshFile)
    {
      m_pOwnerShape = ownerShape;
      // A null or empty file name selects the generated mesh.
      m_bHasCustomMesh = !string.IsNullOrEmpty(customStaticMeshFile);
      m_pCustomVolumeEntity = VisionEngine.New<VCustomVolumeObject>();
      if (m_bHasCustomMesh)
        m_pCustomVolumeEntity->SetStaticMesh(VisionEngine.FindResource<VisStaticMesh_cl>(customStaticMeshFile));
    }

    public unsafe override void DisposeObject()
    {
      if (m_pCustomVolumeEntity == null)
        return;
      // The mesh is detached before the volume object is deleted.
      m_pCustomVolumeEntity->SetStaticMesh(null);
      VisionEngine.Delete(m_pCustomVolumeEntity);
      m_pCustomVolumeEntity = null;
    }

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

    /// <summary>
    /// Returns null when the mesh is usable, otherwise a message. A usable mesh has exactly one
    /// submesh made of an indexed triangle list.
    /// </summary>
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

    /// <summary>
    /// Only the top ring of vertices moves; with a file-based mesh the value is stored but nothing
    /// is rebuilt.
    /// </summary>
    public void SetHeight(float fValue)      
    {
      m_fHeight = fValue;
      UpdateStaticMesh(VUpdateType_e.VUT_UPDATE_LOCAL_VERTEX_POSITIONS);
    }

    public unsafe void InitStaticMesh()
    {
      // The new mesh has one submesh and an empty indexed-triangle buffer; the retriangulation
      // below fills its vertices and indices.
      VisStaticMesh_cl* pMesh = VisionEngine.New<VisStaticMesh_cl>();
      pMesh->m_Base.m_iSubmeshCount = 1;
      pMesh->m_Base.m_pMeshBuffer = VisionEngine.New<VisMeshBuffer_cl>();
      pMesh->m_Base.m_pMeshBuffer->m_ePrimitiveType = VisMeshBuffer_cl.MB_PrimitiveType_e.MESHBUFFER_PRIMTYPE_INDEXED_TRILIST;
      m_pCustomVolumeEntity->SetStaticMesh(pMesh);
      UpdateStaticMesh(VUpdateType_e.VUT_UPDATE_RETRIANGULATE);
    }

    // The outline (the vertex shapes' local positions) at the bottom (0..n-1) and raised by the height at the
    // top (n..2n-1); the caps and the side quads as indexed triangles.
    public unsafe void UpdateStaticMesh(VUpdateType_e eUpdateType)
    {
      if (m_bHasCustomMesh || m_pCustomVolumeEntity->GetStaticMesh() == null)
        return;
      List<Vector3F> outline = new List<Vector3F>();
      // Only children that are Shape3D count, taken in collection order, so reordering children
      // changes the outline.
      for (int i = 0; i < m_pOwnerShape.ChildCollection.Count; i++)
        if (m_pOwnerShape.ChildCollection.GetAt(i) is Shape3D)
          outline.Add(((Shape3D)m_pOwnerShape.ChildCollection.GetAt(i)).LocalSpacePosition);
      int n = outline.Count;
      VisMeshBuffer_cl* pBuffer = ((VBaseMesh*)m_pCustomVolumeEntity->GetStaticMesh())->GetMeshBuffer();
      // A vertex count different from 2n means points were added or removed, so the index data no
      // longer fits and is rebuilt even for a position-only update.
      if (eUpdateType == VUpdateType_e.VUT_UPDATE_RETRIANGULATE || pBuffer->m_iVertexCount != 2 * n)
      {
        List<int> ccw = new List<int>();
        // fArea sums the cross products of consecutive points about the origin, which is twice the
        // signed area. For the square (0,0),(1,0),(1,1),(0,1) the terms are 0,1,1,0, giving 2. A
        // positive sum keeps the order; a negative one is clockwise and is reversed.
        float fArea = 0;
        for (int i = 0; i < n; i++)
        {
          ccw.Add(i);
          fArea += Cross(new Vector3F(), outline[i], outline[(i + 1) % n]);
        }
        if (fArea < 0)
          ccw.Reverse();
        List<int> indices = new List<int>();
        List<int> poly = new List<int>(ccw);
        // Ear clipping: find a corner that turns counter-clockwise with no other outline point
        // inside or on its triangle, emit it, remove the middle point, and repeat until two points
        // remain. Without such a corner the loop stops, leaving the caps partly filled. Each ear
        // adds 6 indices, so n points give 6(n-2) cap indices plus 6n for the sides; a square
        // gives 12 + 24 = 36.
        while (poly.Count > 2)
        {
          int c = poly.Count, ear = -1;
          for (int i = 0; i < c && ear < 0; i++)
          {
            Vector3F a = outline[poly[(i + c - 1) % c]], b = outline[poly[i]], d = outline[poly[(i + 1) % c]];
            // Collinear corners give 0 and are skipped like reflex ones.
            if (Cross(a, b, d) <= 0)
              continue;
            ear = i;
            foreach (int k in poly)
              if (k != poly[(i + c - 1) % c] && k != poly[i] && k != poly[(i + 1) % c] && Cross(a, b, outline[k]) >= 0 && Cross(b, d, outline[k]) >= 0 && Cross(d, a, outline[k]) >= 0)
                ear = -1;
          }
          if (ear < 0)
            break;
          int i0 = poly[(ear + c - 1) % c], i1 = poly[ear], i2 = poly[(ear + 1) % c];
          // The bottom triangle is written in reverse order and the top one in forward order, so
          // the two caps face opposite ways.
          indices.AddRange(new int[] { i0, i2, i1, n + i0, n + i1, n + i2 });
          poly.RemoveAt(ear);
        }
        // Each outline edge i0 to i1 becomes a quad of two triangles joining bottom vertices i0,
        // i1 to top vertices n+i1, n+i0.
        for (int i = 0; i < n; i++)
        {
          int i0 = ccw[i], i1 = ccw[(i + 1) % n];
          indices.AddRange(new int[] { i0, i1, n + i1, i0, n + i1, n + i0 });
        }
        // Indices are stored as 16-bit values, so the 2n vertices must be indexable within that
        // range.
        VisionEngine.Delete(pBuffer->m_pVertices);
        VisionEngine.Delete(pBuffer->m_pIndices);
        pBuffer->m_iVertexCount = 2 * n;
        pBuffer->m_pVertices = VisionEngine.NewArray<hkvVec3>(2 * n);
        pBuffer->m_iIndexCount = indices.Count;
        pBuffer->m_pIndices = VisionEngine.NewArray<ushort>(indices.Count);
        for (int i = 0; i < indices.Count; i++)
          pBuffer->m_pIndices[i] = (ushort)indices[i];
      }
      // Runs for both update types. Vertex i sits at the child's local position and vertex n+i
      // sits m_fHeight above it along Z.
      for (int i = 0; i < n; i++)
      {
        pBuffer->m_pVertices[i] = new hkvVec3(outline[i].X, outline[i].Y, outline[i].Z);
        pBuffer->m_pVertices[n + i] = new hkvVec3(outline[i].X, outline[i].Y, outline[i].Z + m_fHeight);
      }
    }

    // z of (b - a) x (c - a): positive where a, b, c turn counter-clockwise seen from above
    static float Cross(Vector3F a, Vector3F b, Vector3F c)
    {
      return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
    }
  }
}
