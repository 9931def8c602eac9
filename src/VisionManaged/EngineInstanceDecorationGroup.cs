/*
 * Mirrors editor decoration instances into a native collection with one decoration group per
 * model-sorted instance list, and merges a zone's static meshes into one native mesh instance
 * while a scene is exported. The decoration class keeps its settings (visibility, light grid,
 * shadows, collision, far clip, unique ID) in managed fields. UpdateInstances re-applies them each
 * time it rebuilds the native groups, so setters work before or after instances are assigned. For
 * the static mesh group, BeginExport collects the zone's static meshes and flags them so they do
 * not export themselves, OnExport writes the merged instance, and EndExport releases it and clears
 * the flags, so each BeginExport must be followed by EndExport.
 */
using System;
using System.Collections;
using CSharpFramework;
using CSharpFramework.View;
using CSharpFramework.Scene;
using CSharpFramework.Shapes;
using CSharpFramework.Math;
using CSharpFramework.Serialization;
using System.Windows.Forms;
using VisionManaged;

namespace VisionManaged
{
	/// <summary>
	/// Each value is cast to int and copied into every native group's collision type when
	/// UpdateInstances rebuilds the groups.
	/// </summary>
	public enum DecorationCollisionType_e
	{
		None = 0,
		Capsule = 1,
		Mesh = 2,
	}

	public partial class EngineInstanceDecorationGroup : IEngineShapeInstance
	{
		/// <summary>
		/// World position of the group; UpdateLightgridColors adds the _lgx/_lgy/_lgz offset to it
		/// to find the light grid sample point.
		/// </summary>
		public float _x;
		public float _y;
		public float _z;
		public float _yaw;
		public float _pitch;
		public float _roll;
		/// <summary>
		/// Mean of the three axis scales passed to SetScaling.
		/// </summary>
		public float m_fScaling;

		/// <summary>
		/// Light grid sample offset relative to _x/_y/_z.
		/// </summary>
		public float   _lgx;
		public float   _lgy;
		public float   _lgz;	

		public DecorationInstanceShape [] m_pInstances;
		/// <summary>
		/// Each list holds the DecorationInstanceShape objects for one model; UpdateInstances turns
		/// list i into native group i and takes the model from the list's first element.
		/// </summary>
		public ArrayList [] m_pInstancesSortedByModel;

		/// <summary>
		/// Native collection owned by this object: DisposeObject deletes it and UpdateInstances
		/// recreates it, so pointers read from it do not survive a rebuild.
		/// </summary>
		public unsafe VTerrainDecorationGroupCollection* m_pGroups;	

		public override void DisposeObject()
		{
			unsafe
			{
				// The pointer is reset to null after deletion, so a second call, including the one
				// at the start of UpdateInstances, does nothing.
				if (m_pGroups != null)
				{
					VGNative.vdelete(m_pGroups);
					m_pGroups = null;
				}
			}
		}

		public override IntPtr GetNativeObject()
		{
			// Always zero here; the native groups are reached through GetGroupsObject instead.
			return IntPtr.Zero;
		}

		public override void SetVisible(bool bStatus)
		{
			m_bVisible = bStatus;
			UpdateVisibleStatus();
		}

		public override void SetPosition(float x, float y, float z)
		{
			_x = x;
			_y = y;
			_z = z;	
			// The light grid color depends on position, so it is sampled again after every move.
			UpdateLightgridColors();
		}

		public override void SetOrientation(float yaw, float pitch, float roll)
		{
			_yaw = yaw;
			_pitch = pitch;
			_roll = roll;	
		}

		public override void SetScaling(float x, float y, float z)
		{
			// For scales (1, 2, 3) this stores 2.
			m_fScaling = (x + y + z) / 3;
		}

		public override bool GetLocalBoundingBox(ref BoundingBox bbox)
		{			
			return false;
		}

		/// <summary>
		/// Writes only groups that have at least one instance, so empty model lists produce nothing
		/// in the archive; returns true even when there are no groups.
		/// </summary>
		public override bool OnExport(SceneExportInfo info)
		{
			unsafe
			{
				VArchive* Ar = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
				if (m_pGroups != null)
				{
					for (int i=0; i<m_pGroups->GetSize(); i++)
					{
						VTerrainDecorationGroup* group = m_pGroups->GetAt(i);

						if (group->m_iNumInstances > 0)
						{
							Ar->Write((VTypedObject*)group);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The ID is stored so that UpdateInstances can re-apply it to rebuilt groups, and it is
		/// cast to long for each native group.
		/// </summary>
		public override void SetUniqueID(ulong iID) 
		{
			m_iUniqueID = iID;

			unsafe
			{
				if (m_pGroups != null)
				{
					for (int i=0; i<m_pGroups->GetSize(); i++)
					{
						VTerrainDecorationGroup* group = m_pGroups->GetAt(i);
						group->SetUniqueID((long)iID);
					}
				}
			}
		}

		/// <summary>
		/// Replaces both arrays and rebuilds every native group from scratch.
		/// </summary>
		public void SetInstances(DecorationInstanceShape [] pData, ArrayList [] pInstancesSortedByModel)
		{
			m_pInstances = pData;		
			m_pInstancesSortedByModel = pInstancesSortedByModel;
			UpdateInstances();
		}

		public void SetPerInstanceVisibility(bool bPerInstanceVisibility)
		{
			m_bPerInstanceVisibility = bPerInstanceVisibility;
		}

		/// <summary>
		/// Despite the name, returns the largest horizontal extent over the given models, not a
		/// mean. Null or empty input gives 0, and models that fail to load or have an invalid
		/// render box are skipped. For example, a box from (-3,-1) to (2,4) gives fX = 3, fY = 4
		/// and a radius of 4; Z is ignored.
		/// </summary>
		public unsafe float GetAverageModelRadius(CSharpFramework.Scene.ModelGroup.GroupEntry [] models)
		{
			if (models == null || models.Length == 0)
				return 0.0f;
							
			float fRadius = 0.0f;	

			for (int i=0; i<models.Length; i++)
			{							
				IVTerrainDecorationModel* tModel= Helper_LoadNativeModel(models [i]);
				if (tModel != null && tModel->m_ModelRenderBox.IsValid())
				{
					// Distance from the model origin to the farthest X face, whichever side it is
					// on.
					float fY, fX = System.Math.Max(-tModel->m_ModelRenderBox.m_vMin.x, tModel->m_ModelRenderBox.m_vMax.x);
					fY = System.Math.Max(-tModel->m_ModelRenderBox.m_vMin.y, tModel->m_ModelRenderBox.m_vMax.y);

					float fCurrentRadius = System.Math.Max(fX,fY);
					fRadius = System.Math.Max(fRadius, fCurrentRadius);
				}
			}					
			return fRadius;
		}

		public void SetVisibleBitmask(uint iMask)
		{
			m_iVisibleBitMask = iMask;
			UpdateVisibleStatus();
		}

		public unsafe void SetFarClipDistance(float fDistance)
		{
			// Stored so UpdateInstances can re-apply it to groups it creates later.
			m_fFarClip = fDistance;
			
			if (m_pGroups != null)
			{
				for (int i = 0 ; i < m_pGroups->GetSize(); i++)
				{
					VTerrainDecorationGroup* pGroup = m_pGroups->GetAt(i);
					pGroup->SetFarClipDistance(fDistance);
				}
			}
		}	

		/// <summary>
		/// Tests each instance's cached local box, placed at its position and rotation, against the
		/// ray and returns the last instance in pData order for which the test succeeds, or null if
		/// none does. The same result object is passed to every test, so how hits compare depends
		/// on TraceOrientedBoundingBox. The cached bounds are only valid once UpdateInstances has
		/// run with a loaded model.
		/// </summary>
		public DecorationInstanceShape GetBestTraceHit(Shape3D parentShape, DecorationInstanceShape [] pData, Vector3F rayStart, Vector3F rayEnd)
		{			
			DecorationInstanceShape pBest = null;
			ShapeTraceResult result = new ShapeTraceResult();
			foreach (DecorationInstanceShape inst in pData)
			{
				BoundingBox box = new BoundingBox(inst._fCachedLocalMinX, inst._fCachedLocalMinY, inst._fCachedLocalMinZ, inst._fCachedLocalMaxX, inst._fCachedLocalMaxY, inst._fCachedLocalMaxZ);
				if (ManagedFramework.ConversionUtils.TraceOrientedBoundingBox(box, inst.Position, inst.RotationMatrix, rayStart, rayEnd, ref result))
					pBest = inst;
			}
			return pBest;
		}		

		public void SetRelativeLightGridSamplePos(float x,float y,float z)		
		{
			_lgx = x;
			_lgy = y;
			_lgz = z;
			UpdateLightgridColors();
		}

		public void SetAmbientColor(uint iAmbColor)
		{
			m_iAmbientColor = iAmbColor;
			// The ambient color is used directly whenever the light grid is off or unavailable.
			UpdateLightgridColors();
		}

		public void SetUseLightgrid(bool bStatus)
		{
			m_bUseLightgrid = bStatus;
			UpdateLightgridColors();
		}

		/// <summary>
		/// Returns early when nothing changed, because any change forces a full rebuild: collision
		/// settings are only written to groups when they are created.
		/// </summary>
		public void SetCollisionType(DecorationCollisionType_e eType, float fCapsuleRadius)
		{
			if (m_fCollisionCapsuleRadius == fCapsuleRadius && m_eCollisionType == eType)
				return;

			m_eCollisionType = eType;
			m_fCollisionCapsuleRadius = fCapsuleRadius;

			UpdateInstances();
		}

		/// <summary>
		/// Stored for UpdateInstances and written to each group's m_bUseStatics flag.
		/// </summary>
		public unsafe void SetCastLightmapShadows(bool bStatus)
		{
			m_bCastLightmapShadows = bStatus;
			if (m_pGroups != null)
			{
				for (int i = 0 ; i < m_pGroups->GetSize(); i++)
				{
					VTerrainDecorationGroup* pGroup = m_pGroups->GetAt(i);
					pGroup->m_bUseStatics = bStatus;
				}
			}			
		}

		public void SetCastDynamicShadows(bool bStatus)
		{
			m_bCastDynamicShadows = bStatus;
			UpdateVisibleStatus();
		}

		public unsafe IntPtr GetGroupsObject()
		{
			// Zero when no groups exist; the pointer becomes stale after UpdateInstances or
			// DisposeObject.
			return new IntPtr(m_pGroups);
		}

		/// <summary>
		/// These settings live in managed fields so UpdateInstances can push them onto freshly
		/// created groups.
		/// </summary>
		public bool m_bVisible;
		public bool m_bUseLightgrid;
		public bool m_bUseCollisions;
		public bool m_bCastDynamicShadows;
		public bool m_bPerInstanceVisibility;
		public bool m_bCastLightmapShadows;
		public ulong m_iUniqueID;

		public uint m_iVisibleBitMask;
		public uint m_iAmbientColor;
		public float m_fFarClip;		
		public float m_fCollisionCapsuleRadius;

		public DecorationCollisionType_e m_eCollisionType;

		/// <summary>
		/// A null entry yields null without a lookup; otherwise the model is looked up by its file
		/// name.
		/// </summary>
		unsafe IVTerrainDecorationModel* Helper_LoadNativeModel(CSharpFramework.Scene.ModelGroup.GroupEntry entry)
		{
			if (entry == null)
				return null;
			return VisionEngine.FindResource<IVTerrainDecorationModel>(entry.ModelFile);
		}

		/// <summary>
		/// Rebuilds all native state: frees the old groups, creates one group per sorted list,
		/// fills each instance slot, caches per-instance bounds, then re-applies every stored
		/// setting.
		/// </summary>
		public unsafe void UpdateInstances()
		{
			DisposeObject();
			if (m_pInstancesSortedByModel == null)
				return;

			m_pGroups = VTerrainDecorationGroupCollection.Create(m_pInstancesSortedByModel.Length);
			for (int i=0; i<m_pInstancesSortedByModel.Length; i++)
			{
				ArrayList list = m_pInstancesSortedByModel[i];
				// The first instance supplies the model for the whole list; an empty list gives a
				// null entry, so both the model and the radius come out null and 0.
				ModelGroup.GroupEntry entry = list.Count > 0 ? ((DecorationInstanceShape)list[0]).m_pGroupEntry : null;
				IVTerrainDecorationModel* pModel = Helper_LoadNativeModel(entry);
				// The radius of this list's model alone, passed as a one-element array.
				float fModelRadius = GetAverageModelRadius(new[] { entry });
				VTerrainDecorationGroup* pGroup = VTerrainDecorationGroup.Create(pModel, list.Count);
				pGroup->m_iCollisionType = (int)m_eCollisionType;
				pGroup->m_fCollisionCapsuleRadius = m_fCollisionCapsuleRadius;
				for (int j=0; j<list.Count; j++)
				{
					DecorationInstanceShape inst = (DecorationInstanceShape)list[j];
					// Writes directly into slot j of the native array, which was sized to
					// list.Count when the group was created.
					VTerrainDecorationInstance* pInst = &pGroup->m_pInstances[j];
					pInst->m_vPosition = new hkvVec3(inst.Position.X, inst.Position.Y, inst.Position.Z);
					pInst->m_vOrientation = new hkvVec3(inst.Orientation.X, inst.Orientation.Y, inst.Orientation.Z);
					pInst->m_fScale = inst.UniformScaling;
					pInst->m_iColor = inst._iTintColor;
					// Without a model, the cached bounds and radius of these instances keep
					// whatever values they held before.
					if (pModel == null)
						continue;
					// The model box is scaled uniformly. For example, min (-1,-1,0), max (1,1,2)
					// and s = 2 give min (-2,-2,0) and max (2,2,4), and a model radius of 1 gives
					// _fCachedRadius = 2.
					float s = inst.UniformScaling;
					hkvAlignedBBox box = pModel->m_ModelRenderBox;
					inst._fCachedLocalMinX = box.m_vMin.x * s;
					inst._fCachedLocalMinY = box.m_vMin.y * s;
					inst._fCachedLocalMinZ = box.m_vMin.z * s;
					inst._fCachedLocalMaxX = box.m_vMax.x * s;
					inst._fCachedLocalMaxY = box.m_vMax.y * s;
					inst._fCachedLocalMaxZ = box.m_vMax.z * s;
					inst._fCachedRadius = fModelRadius * s;
				}
				m_pGroups->m_pGroups[i] = pGroup;
			}
			// New groups start without the stored settings, so far clip, ID, lightmap shadows,
			// visibility and light grid color are re-applied here.
			SetFarClipDistance(m_fFarClip);
			SetUniqueID(m_iUniqueID);
			SetCastLightmapShadows(m_bCastLightmapShadows);
			UpdateVisibleStatus();
			UpdateLightgridColors();
		}

		public unsafe void UpdateVisibleStatus()
		{
			if (m_pGroups == null)
				return;
			for (int i=0; i<m_pGroups->GetSize(); i++)
			{
				VTerrainDecorationGroup* pGroup = m_pGroups->GetAt(i);
				// A hidden group gets mask 0, and the stored mask comes back when it is shown
				// again.
				pGroup->m_Object3D.SetVisibleBitmask(m_bVisible ? m_iVisibleBitMask : 0);
				pGroup->m_bCastDynamicShadows = m_bCastDynamicShadows;
			}
		}

		public unsafe void UpdateLightgridColors()
		{
			if (m_pGroups == null)
				return;
			// All groups share one color, sampled at position plus offset.
			uint iColor = m_iAmbientColor;
			if (m_bUseLightgrid && VisionEngine.LightGrid != null)
				iColor = VisionEngine.LightGrid->GetColorAtPosition(new hkvVec3(_x + _lgx, _y + _lgy, _z + _lgz));
			for (int i=0; i<m_pGroups->GetSize(); i++)
				m_pGroups->GetAt(i)->m_iLightgridColor = iColor;
		}
	}

	/// <summary>
	/// Holds no native state except during export; the combined settings fields are applied to the
	/// merged instance in BeginExport.
	/// </summary>
	public class EngineInstanceStaticMeshGroup : IEngineShapeInstance
	{
		/// <summary>
		/// Exists only between BeginExport and EndExport and holds the reference taken when it was
		/// created.
		/// </summary>
		private unsafe VisStaticMeshInstance_cl* m_pMeshInst;

		private Zone pParentZone;

		/// <summary>	The relevant shapes. </summary>
		private ShapeCollection relevantShapes;

		/// <summary>
		/// Starts at -1 in the constructor until a caller sets it.
		/// </summary>
		public float fCombinedFarClipDist;		///< combined far clip distance setting
		public uint iCombinedVisibleBitmask;		///< combined visible bitmask setting
		public uint iCombinedCollisionBitmask;		///< combined collision bitmask setting
		public bool bCombinedStaticShadows;		///< combined whether the group casts static shadows
		public bool bCombinedDynamicShadows;		///< combined whether the group casts dynamic shadows

		private float _x;
		private float _y;
		private float _z;
		private ulong _uniqueID;
		private string _objectKey;

		public unsafe EngineInstanceStaticMeshGroup()
		{
			// Becomes true only after every field is initialised; if anything throws first, the
			// finally block disposes the object.
			bool bDisposeObject = false;
			try
			{
				_x = 0;
				_y = 0;
				_z = 0;
				m_pMeshInst = null;
				_uniqueID = 0;
				fCombinedFarClipDist = -1;
				iCombinedVisibleBitmask = 0;
				iCombinedCollisionBitmask = 0;
				bCombinedStaticShadows = false;
				bCombinedDynamicShadows = false;
				pParentZone = null;
				bDisposeObject = true;
			}
			finally
			{
				if (!bDisposeObject)
					Dispose();
			}
		}

		/// <summary>
		/// Nothing to free here; the merged instance is released in EndExport.
		/// </summary>
		public override void DisposeObject()
		{
		}

		public override IntPtr GetNativeObject()
		{
			unsafe
			{
				// Zero outside an export.
				return new IntPtr(m_pMeshInst);
			}
		}

		public override void SetParentZone(Zone zone) {
			pParentZone = zone;
		}

		/// <summary>
		/// Only position is kept; visibility, orientation and scaling are ignored for this group.
		/// </summary>
		public override void SetVisible(bool bStatus)
		{
		}

		public override void SetOrientation(float yaw, float pitch, float roll)
		{
		}

		public override void SetPosition(float x, float y, float z)
		{
			_x = x;
			_y = y;
			_z = z;
		}

		public override void SetScaling(float x, float y, float z)
		{
		}

		public override void SetUniqueID(ulong iID) 
		{
			_uniqueID = iID;
		}

		public override void SetObjectKey(string key)
		{
			_objectKey = key;
		}

		public override void OnRecomputeVisibility()
		{
		}

		public override void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result)
		{

		}

		public override bool GetLocalBoundingBox(ref BoundingBox bbox)
		{
			return false;
		}

		public override bool OnExport(SceneExportInfo info)
		{
			unsafe
			{
				// With no merged instance, for example when the zone has no static meshes or
				// BeginExport was not called, nothing is written but export still succeeds.
				if (m_pMeshInst == null) return true;

				// Visibility is determined once all submeshes have been added and before the
				// instance is written.
				m_pMeshInst->DetermineVisibility();

				// one mesh can be part of multiple models:
				m_pMeshInst->AddRef();

				VArchive* Ar = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
				Ar->Write((VTypedObject*)m_pMeshInst);
			}

			return true;
		}

		/// <summary>
		/// Does nothing without a parent zone. Every zone shape whose engine instance is a static
		/// mesh with a LOD0 is recorded, marked _bNoExport so its own OnExport skips it, and has
		/// its LOD0 submeshes added to one merged instance.
		/// </summary>
		public virtual void BeginExport()
		{
			unsafe
			{
				if (pParentZone == null)
					return;
				relevantShapes = new ShapeCollection();
				for (int k=0; k<pParentZone.Shapes.Count; k++)
				{
					EngineInstanceStaticMesh esm = pParentZone.Shapes.GetAt(k)._engineInstance as EngineInstanceStaticMesh;
					if (esm == null || esm.GetLOD0() == null)
						continue;
					esm._bNoExport = true;
					relevantShapes.Add(pParentZone.Shapes.GetAt(k));
					// Created when the first qualifying mesh appears, so a zone without one
					// produces no instance.
					if (m_pMeshInst == null)
					{
						m_pMeshInst = VisionEngine.New<VisStaticMeshInstance_cl>();
						m_pMeshInst->AddRef();
					}
					m_pMeshInst->AddSubmeshes(esm.GetLOD0());
				}
				// No qualifying meshes means there is nothing to configure or export.
				if (m_pMeshInst == null)
					return;

				((VisObject3D_cl*)m_pMeshInst)->SetPosition(_x, _y, _z);
				((VisTypedEngineObject_cl*)m_pMeshInst)->SetUniqueID((long)_uniqueID);
				m_pMeshInst->SetVisibleBitmask(iCombinedVisibleBitmask);
				m_pMeshInst->SetCollisionBitmask(iCombinedCollisionBitmask, VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE);
				m_pMeshInst->SetCastStaticShadows(bCombinedStaticShadows);
				// Runs after all submeshes are added, so the shadow and far clip settings reach
				// every merged submesh.
				for (int i=0; i<m_pMeshInst->GetSubmeshCount(); i++)
				{
					m_pMeshInst->GetSubmesh(i)->SetCastsShadows(bCombinedDynamicShadows);
					m_pMeshInst->GetSubmesh(i)->SetFarClipDistance(fCombinedFarClipDist);
				}
			}
		}

		/// <summary>
		/// Releases the merged instance and clears _bNoExport on every recorded mesh so they export
		/// individually again; safe to call even if BeginExport returned early.
		/// </summary>
		public virtual void EndExport()
		{
			unsafe
			{
				if (m_pMeshInst != null)
				{
					m_pMeshInst->Release();
					m_pMeshInst = null;
				}
				if (relevantShapes != null)
				{
					EngineInstanceStaticMesh esm;
					for (int k=0; k<relevantShapes.Count; k++)
					{
						esm = (EngineInstanceStaticMesh)relevantShapes.GetAt(k)._engineInstance;
						if (esm != null)
							esm._bNoExport = false;
					}
					relevantShapes = null;					
				}
			}
		}
	}

}
