/*
 * Wraps a native static mesh as one or two LOD instances: the full mesh plus an optional
 * low-resolution one. Transform, visibility, collision, light grid and unique ID are kept in
 * managed fields and pushed to the native instances. SetMeshFile builds the LOD list and a flat
 * collection of every LOD's submeshes, then re-applies the stored transform, visibility and
 * collision. DisposeObject frees both. Most setters loop over the LODs and skip null entries,
 * while collision, static shadows and unique ID go to LOD0 only. _bNoExport lets a static mesh
 * group merge this mesh during export and suppress its own export.
 */
using System;
using CSharpFramework;
using CSharpFramework.Shapes;
using CSharpFramework.Serialization;
using CSharpFramework.Scene;
using CSharpFramework.Math;
using ManagedFramework;
using VisionManaged;

namespace VisionManaged
{
	/// <summary>
	/// Enabled and FromFile map to the same native call with zero bits; only Custom passes the
	/// packed bitmask.
	/// </summary>
	public enum CollisionBehavior_e
	{
		Enabled = 0,
		FromFile = 1,
		Custom = 2,
	}

	/// <summary>
	/// Cast by number to the native welding type in SetWeldingType.
	/// </summary>
	public enum WeldingType_e
	{
		None = 0,
		OneSided = 1,
		TwoSided = 2,
	}

	public class LODEntry
	{
		public string _filename;
		public float _clipDistance;
		public ulong _uniqueID;

		public float _usedClipDistance;

		public LODEntry()
		{
			_filename = null;
			_usedClipDistance = 0;
			_clipDistance = 0;
			_uniqueID = 0;
		}

		/// <summary>
		/// A shallow copy is enough because every field is a value type or an immutable string.
		/// </summary>
		public LODEntry Clone()
		{
			return (LODEntry)this.MemberwiseClone();
		}

	}

	public partial class EngineInstanceStaticMesh : IEngineShapeInstance
	{
		/// <summary>
		/// Combined with _bVisible: the native mask is this value when visible and 0 when hidden.
		/// </summary>
		public uint _iVisibleBitmask;
		/// <summary>
		/// Kept even without a mesh so SetMeshFile can re-apply it; SetCollisionGroup overwrites it
		/// with a packed value.
		/// </summary>
		public uint _iCollisionBitmask;

		public ulong _uniqueID;
		
		public float _x;
		public float _y;
		public float _z;
		
		public float _yaw;
		public float _pitch;
		public float _roll;

		public float _sx;
		public float _sy;
		public float _sz;
	
		/// <summary>
		/// Passed unchanged to every LOD's light grid sample position.
		/// </summary>
		public float _lgx;
		public float _lgy;
		public float _lgz;

		public bool _bVisible;
		/// <summary>
		/// Set while a static mesh group merges this mesh; OnExport then writes nothing.
		/// </summary>
		public bool _bNoExport;

		public bool _bDragging;

		public unsafe VisZoneResource_cl *m_pParentZone;

		/// <summary>
		/// 0 when no mesh is loaded, 2 when a low-res mesh was found, otherwise 1.
		/// </summary>
		public int m_iLODCount;
		public unsafe VisStaticMeshInstance_cl *m_pFirstValidLOD;
		/// <summary>
		/// Native array of smart pointers. Entry i is read as a raw pointer at byte offset
		/// i*sizeof(IntPtr), which assumes each smart pointer holds only that pointer.
		/// </summary>
		public unsafe VisStaticMeshInstancePtr *m_spLODList;			

		/// <summary>
		/// Every submesh instance of every LOD in order, LOD0 first; the indexes used by
		/// GetLightmapPage refer to this order.
		/// </summary>
		public unsafe VisStaticGeometryInstanceCollection_cl* m_pSubMeshes;	

		public override IntPtr GetNativeObject()
		{
			unsafe
			{				
				return new IntPtr(GetLOD0());
			}
		}

		public override void SetVisible(bool bStatus)
		{
			_bVisible = bStatus;
			UpdateVisibleStatus();
		}

		public override void SetOrientation(float yaw, float pitch, float roll)
		{
			_yaw = yaw;
			_pitch = pitch;
			_roll = roll;
			UpdateTransformation();
		}

		public override void SetPosition(float x, float y, float z)
		{
			_x = x;
			_y = y;
			_z = z;
			UpdateTransformation();
		}

		public override void SetScaling(float x, float y, float z)
		{
			_sx = x;
			_sy = y;
			_sz = z;
			UpdateTransformation();
		}

		public override void SetUniqueID(ulong iID) 
		{
			_uniqueID = iID;
			UpdateTransformation();
		}

		public override void OnRecomputeVisibility()
		{
			unsafe
			{
				for (int i=0; i<m_iLODCount; i++)
				{
					VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + i*sizeof(IntPtr));
					if (pLOD == null) continue;

					pLOD->DetermineVisibility();
				}	
			}
		}

		/// <summary>
		/// Writes each non-null LOD to the archive unless a static mesh group has taken over the
		/// export.
		/// </summary>
		public override bool OnExport(SceneExportInfo info)
		{
			if (_bNoExport)
				return true;		// no export

			unsafe
			{
				VArchive* Ar = (VArchive*)info.NativeShapeArchivePtr.ToPointer();
				
				for (int i=0; i<m_iLODCount; i++)
				{
					VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + i*sizeof(IntPtr));
					if (pLOD == null) continue;
					
					// we have to add another reference for the resource list (until the geometry instances are all released )
					pLOD->AddRef();

					Ar->Write((VTypedObject*)pLOD);
				}
			}
			
			return true;
		}

		public override bool SupportsComponents
		{
			get { return true; }
		}

		/// <summary>
		/// Clears the smart pointers first so their references are dropped, then frees the pointer
		/// array, the submesh data buffer and the collection. The count is zeroed so that every LOD
		/// loop becomes a no-op until the next SetMeshFile.
		/// </summary>
		public override void DisposeObject()
		{
			unsafe
			{
				for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
					m_spLODList[iLOD].Set(null);
				VisionEngine.Delete(m_spLODList);
				if (m_pSubMeshes != null)
					VisionEngine.Delete(m_pSubMeshes->GetDataPtr());
				VisionEngine.Delete(m_pSubMeshes);
				m_spLODList = null;
				m_pSubMeshes = null;
				m_pFirstValidLOD = null;
				m_iLODCount = 0;
			}
		}

		/// <summary>
		/// Starts by disposing, so a missing main mesh returns false with no LODs left. The low-res
		/// mesh is optional. Each LOD instance comes from NewStaticMeshInstance. The low-res unique
		/// ID is set only here, because UpdateTransformation sets the ID on LOD0 alone. Submeshes
		/// are rebuilt before the stored transform, visibility and collision are re-applied.
		/// </summary>
		public unsafe bool SetMeshFile(string filename, string filename_lowres, ulong iIDLowRes, bool bNotifyPhysics) 
		{
			DisposeObject();
			VisStaticMesh_cl* pMesh = VisionEngine.FindResource<VisStaticMesh_cl>(filename);
			if (pMesh == null)
				return false;
			VisStaticMesh_cl* pMeshLowRes = VisionEngine.FindResource<VisStaticMesh_cl>(filename_lowres);

			// For example, a found low-res file gives a count of 2, with LOD0 from the main mesh
			// and LOD1 from the low-res mesh.
			m_iLODCount = pMeshLowRes != null ? 2 : 1;
			m_spLODList = VisionEngine.NewArray<VisStaticMeshInstancePtr>(m_iLODCount);
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
				m_spLODList[iLOD].Set((iLOD == 0 ? pMesh : pMeshLowRes)->CreateInstance((VisStaticMeshInstance_cl*)NewStaticMeshInstance(), bNotifyPhysics));
			m_pFirstValidLOD = (VisStaticMeshInstance_cl*)GetLOD(0);
			if (pMeshLowRes != null)
				((VisTypedEngineObject_cl*)GetLOD(1))->SetUniqueID((long)iIDLowRes);

			m_pSubMeshes = VisionEngine.New<VisStaticGeometryInstanceCollection_cl>();
			RebuildSubMeshes();
			UpdateTransformation();
			UpdateVisibleStatus();
			SetCollisionBitmask(_iCollisionBitmask);
			return true;
		}

		/// <summary>
		/// A null or empty name clears the variant on each LOD. Otherwise the variant is looked up
		/// through the material provider for that LOD's mesh file, and a missing provider or
		/// variant also clears it.
		/// </summary>
		public unsafe void SetCustomMaterialSet(string variantName)
		{
			VisStaticMeshInstance_cl* pLOD;

			string modelResource;
			IMaterialProvider materialProvider = null; 
			CustomMaterialSetProvider customVariant = null;

			for (int iLOD = 0; iLOD < m_iLODCount; iLOD++)
			{
				pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				if (String.IsNullOrEmpty(variantName))
				{
					pLOD->SetCustomVariant(null);
				}
				else
				{
					modelResource = ConversionUtils.VStringToString(((VisStaticMeshResource_cl*)(pLOD->GetOwnerMesh()))->GetFilename());

					materialProvider = EditorManager.EngineManager.FindMaterialProvider(modelResource);

					VisSurfaceTextureSet_cl* textureSet = null;

					if (materialProvider != null)
					{
						customVariant = materialProvider.FindVariantByName(variantName) as CustomMaterialSetProvider;

                        if (customVariant != null)
                            textureSet = (VisSurfaceTextureSet_cl*)customVariant.GetTextureSet();
                        else
                            textureSet = null;
					}

					pLOD->SetCustomVariant(textureSet);
				}
			}
				
		}

		public unsafe VisStaticMeshInstance_cl *GetLOD0()
		{
			return m_pFirstValidLOD;
		}

		/// <summary>
		/// Reads entry iIndex without a bounds check, so the index must be below m_iLODCount.
		/// </summary>
		public unsafe void *GetLOD(int iIndex)
		{
			return *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iIndex*sizeof(IntPtr));
		}

		/// <summary>
		/// A null argument removes any visibility object from every submesh of every LOD.
		/// </summary>
		public unsafe void AssignVisibilityObject(EngineInstanceVisibilityObject pVisObj)
		{
			int iSubmesh;
			VisVisibilityObject_cl *pVis = null;
			if (pVisObj!=null)
				pVis = pVisObj.GetVisibilityObject();
				
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				int iSubMeshes = pLOD->GetSubmeshCount();
				for (iSubmesh=0;iSubmesh<iSubMeshes;iSubmesh++)
					pLOD->GetSubmesh(iSubmesh)->SetVisibilityObject(pVis);
			}
		}		

		public void SetVisibleBitmask(uint iBits)
		{	
			_iVisibleBitmask = iBits;
			UpdateVisibleStatus();
		}

		/// <summary>
		/// The requested bits are ANDed with each submesh's own light mask, so bits can only be
		/// removed. For example, an owner mask of 0x0F and iBits of 0x3C give 0x0C.
		/// </summary>
		public unsafe void SetLightInfluenceBitmask(uint iBits)
		{
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				for (int iSub=0;iSub<pLOD->GetSubmeshCount();iSub++)
				{
					VisStaticGeometryInstance_cl* pInst = pLOD->GetSubmesh(iSub);
					ushort iFlags = (ushort)(pInst->GetOwnerSubmesh()->m_ushLightMask & iBits);
					pInst->SetLightInfluenceMask(iFlags);
				}
			}
		}
		
		/// <summary>
		/// Stored even without a mesh, so the next SetMeshFile applies it; only LOD0 receives
		/// collision.
		/// </summary>
		public unsafe void SetCollisionBitmask(uint iBits)
		{
			_iCollisionBitmask = iBits;
			// apply collision to LOD0 only:
			VisStaticMeshInstance_cl *pLOD0 = GetLOD0();
			if (pLOD0==null)
				return;
			
			pLOD0->SetCollisionBitmask(iBits,VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE);
		}

		unsafe public void SetCollisionGroup(CollisionBehavior_e eMode, short iLayer, short iSystemId, short iSystemDontCollideWith, int iSystemGroup)
		{
			// Backup bitmask
			_iCollisionBitmask = (uint)((iSystemId<<5) | (iSystemDontCollideWith<<10) | (iSystemGroup << 16) | iLayer);

			// Convert behavior			
			VisStaticMeshInstance_cl.VisCollisionBehavior_e eBehavior = VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE;
			uint iBits = 0;
			switch (eMode)
			{
			case CollisionBehavior_e.Enabled:
				eBehavior = VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE;
				break;
			case CollisionBehavior_e.FromFile:
				eBehavior = VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_ENABLE;
				break;
			case CollisionBehavior_e.Custom:
				iBits = _iCollisionBitmask;
				eBehavior = VisStaticMeshInstance_cl.VisCollisionBehavior_e.VIS_COLLISION_CUSTOM;
				break;
			}

			// Set on lod0
			VisStaticMeshInstance_cl *pLOD0 = GetLOD0();
			if (pLOD0 != null)
				pLOD0->SetCollisionBitmask(iBits, eBehavior);

		}

		/// <summary>
		/// Unlike the other collision settings, welding is applied to every LOD.
		/// </summary>
		public unsafe void SetWeldingType(WeldingType_e eWeldingType)
		{			
			// apply collision to all LODs:
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				pLOD->SetWeldingType((VisWeldingType_e)eWeldingType);
			}
		}

		public uint GetCollisionFilter()
		{
			// May hold either a plain bitmask or the packed value from SetCollisionGroup,
			// whichever was set last.
			return _iCollisionBitmask;
		}

		/// <summary>
		/// Decided per submesh of every LOD, so submeshes without lightmaps stay non-casting
		/// whatever the status.
		/// </summary>
		public unsafe void SetCastDynamicShadows(bool bStatus)
		{
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				for (int iSub=0;iSub<pLOD->GetSubmeshCount();iSub++)
				{
					VisStaticGeometryInstance_cl* pInst = pLOD->GetSubmesh(iSub);

					// only allow shadow casting if lightmap present
					bool bCast = pInst->GetOwnerSubmesh()->HasLightmaps() && bStatus;
					pInst->SetCastsShadows(bCast);
				}
			}
		}

		/// <summary>
		/// Applied to LOD0 only, through the native pre-dynamic shadow setting.
		/// </summary>
		public unsafe void SetCastStaticShadows(bool bStatus)
		{
			VisStaticMeshInstance_cl *pLOD0 = GetLOD0();
			if (pLOD0==null)
				return;

			pLOD0->SetCastPreDynamicShadows(bStatus);
		}

		public void SetLightgridSamplePosition(float x,float y,float z)		
		{
			_lgx = x;
			_lgy = y;
			_lgz = z;
			UpdateLightGridPos();
		}
	
		public unsafe void SetLightmapMultiplier(float fValue)
		{			
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;
						
				pLOD->SetCustomLightmapScale(fValue);
			}
		}

		/// <summary>
		/// Does nothing when no mesh is loaded.
		/// </summary>
		public unsafe void SendPhysicsOnStaticMeshCreatedEvent()
		{
			VisStaticMeshInstance_cl *pLOD0 = GetLOD0();
			if (pLOD0!=null)
				pLOD0->OnCreatedFinished();
		}


		public unsafe void UpdateVisibleStatus()
		{
			uint iCombine = _bVisible ? _iVisibleBitmask : 0;
			
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;
					
				pLOD->SetVisibleBitmask(iCombine);
			}
		}

		/// <summary>
		/// Notifies the mesh painting component of each LOD, when one is attached;
		/// UpdateTransformation does not call this itself.
		/// </summary>
		public unsafe void TriggerTransformationUpdated()
		{
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				VMeshPaintingComponent* pComponent = (VMeshPaintingComponent*)(((VisTypedEngineObject_cl*)pLOD)->GetComponentOfBaseType(VMeshPaintingComponent.GetClassTypeId()));
				if (pComponent!=null)
				{
					pComponent->TransformationChanged();
				}
			}
		}

		public unsafe int GetNumSubMeshes()
		{				
			if (m_pSubMeshes == null)
				return 0;
			return (int)m_pSubMeshes->GetSize();
		}

		
		/// <summary>
		/// Does nothing before SetMeshFile has created the collection; otherwise it clears it and
		/// appends LOD0's submeshes, then LOD1's.
		/// </summary>
		public unsafe void RebuildSubMeshes()
		{	
			if (m_pSubMeshes == null)
				return;

			m_pSubMeshes->Clear();

			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = *(VisStaticMeshInstance_cl**)((sbyte*)m_spLODList + iLOD*sizeof(IntPtr));
				if (pLOD == null) continue;

				int iSubMeshes = pLOD->GetSubmeshCount();
				for (int iSubmesh=0;iSubmesh<iSubMeshes;iSubmesh++)
				{
					VisStaticGeometryInstance_cl *pInst = pLOD->GetSubmesh(iSubmesh);
					m_pSubMeshes->AddEntry(pInst);
				}
			}
		}


		public unsafe bool HasLightmaps()
		{
			if (m_pSubMeshes == null)
				return false;
			for (int i=0; i<m_pSubMeshes->GetSize(); i++)
			{
				VisStaticGeometryInstance_cl *pInst = m_pSubMeshes->GetDataPtr()[i];
				// Each submesh has four lightmap slots; the first non-null one anywhere returns
				// true.
				for (int r=0; r<4; r++)
				{
					if (pInst->GetLightmap(r) != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns null when no collection exists and an empty string when the page holds no
		/// texture; _iIdx is not bounds-checked against GetNumSubMeshes.
		/// </summary>
		unsafe public string GetLightmapPage(int _iIdx, int _iPage)
		{
			if (m_pSubMeshes == null)
				return null;
			VTextureObject *pTex = m_pSubMeshes->GetDataPtr()[_iIdx]->GetLightmap(_iPage);
			return pTex!=null ? ManagedFramework.ConversionUtils.VStringToString(pTex->GetFilename()) : "";
		}

		/// <summary>
		/// Every LOD gets the same position, orientation and scale, but only LOD0 receives
		/// _uniqueID, since the low-res ID is set in SetMeshFile.
		/// </summary>
		public unsafe void UpdateTransformation()
		{
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = (VisStaticMeshInstance_cl*)GetLOD(iLOD);
				if (pLOD == null) continue;

				((VisObject3D_cl*)pLOD)->SetPosition(_x, _y, _z);
				((VisObject3D_cl*)pLOD)->SetOrientation(_yaw, _pitch, _roll);
				pLOD->SetScaling(_sx, _sy, _sz);
				if (iLOD == 0)
					((VisTypedEngineObject_cl*)pLOD)->SetUniqueID((long)_uniqueID);
			}
		}

		public unsafe void UpdateLightGridPos()
		{
			for (int iLOD=0; iLOD<m_iLODCount; iLOD++)
			{
				VisStaticMeshInstance_cl* pLOD = (VisStaticMeshInstance_cl*)GetLOD(iLOD);
				if (pLOD == null) continue;

				pLOD->SetLightGridSamplePosition(_lgx, _lgy, _lgz);
			}
		}

		/// <summary>
		/// Factory used by SetMeshFile for each LOD; an override must return a
		/// VisStaticMeshInstance_cl or a derived type, because the result is cast to that type.
		/// </summary>
		protected virtual unsafe void *NewStaticMeshInstance()
		{
			return VisionEngine.New<VisStaticMeshInstance_cl>();
		}
	}

}
