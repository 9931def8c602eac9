// Stand-in for the Vision engine's exported functions that the plug-in calls as NativeMethods.* and Native
// (VGNative is in Decorations.cs). Not the engine: each function reads or writes the stand-in's native
// structs; where the engine has one operation under several names, the other names forward to the one body.
using System;

namespace VisionManaged
{
  public static unsafe class NativeMethods
  {
    public static void WriteObject(VArchive* pArchive, VTypedObject* pObj) { pArchive->WriteObject(pObj); }

    public static VisBaseEntity_cl* GetWeakPtrTarget(VisBaseEntityWeakPtr* pWeakPtr) { return pWeakPtr->GetPtr(); }

    public static CubeMapHandle_cl* CastToCubeMapHandle(VTypedObject* pObj)
    {
      return VisionEngine.TypeOf(pObj) == typeof(CubeMapHandle_cl) ? (CubeMapHandle_cl*)pObj : null;
    }

    public static int HasMesh(VisBaseEntity_cl* pEntity) { return pEntity->GetMesh() != null ? 1 : 0; }
    public static VDynamicMesh* GetMesh(VisBaseEntity_cl* pEntity) { return pEntity->GetMesh(); }
    public static int GetMeshFlags(VDynamicMesh* pMesh) { return pMesh->m_Base.m_iMeshFlags; }
    public static int GetSurfaceCount(VBaseMesh* pMesh) { return pMesh->m_iSurfaceCount; }
    public static VisSurface_cl* GetSurface(VBaseMesh* pMesh, int iIndex) { return pMesh->m_pSurfaces + iIndex; }
    public static VisLightingMethod_e GetLightingMode(VisSurface_cl* pSurface) { return pSurface->m_eLightingMode; }
    public static VisSkeleton_cl* GetSkeleton(VDynamicMesh* pMesh) { return pMesh->m_pSkeleton; }
    public static int GetBoneCount(VisSkeleton_cl* pSkeleton) { return pSkeleton->m_iBoneCount; }
    public static VisSkeletalBone_cl* GetBone(VisSkeleton_cl* pSkeleton, int iIndex) { return pSkeleton->m_pBones + iIndex; }
    public static sbyte* GetHashStringText(VHashString* pStr) { return pStr->m_pString; }

    public static void SetLightInfluenceBitmask(VisBaseEntity_cl* pEntity, uint iMask) { pEntity->SetLightInfluenceBitmask(iMask); }
    public static void SetCastShadows(VisBaseEntity_cl* pEntity, int bStatus) { pEntity->SetCastShadows(bStatus); }
    public static void SetCastStaticShadows(VisBaseEntity_cl* pEntity, bool bStatus) { pEntity->m_bCastStaticShadows = bStatus; }
    public static void SetCustomTextureSet(VisBaseEntity_cl* pEntity, VisSurfaceTextureSet_cl* pSet) { pEntity->m_pCustomTextureSet = pSet; }
    public static void SetPreviewVisible(VisBaseEntity_cl* pEntity, bool bStatus) { pEntity->m_bPreviewVisible = bStatus; }
    public static void SetPrimarySortingKey(VisBaseEntity_cl* pEntity, sbyte iKey) { pEntity->m_iPrimarySortingKey = iKey; }
    public static void SetFarClipDistance(VisBaseEntity_cl* pEntity, float fDist) { pEntity->m_visData.SetFarClipDistance(fDist); }
    public static void SetNearClipDistance(VVisibilityData* pVisData, float fDist) { pVisData->SetNearClipDistance(fDist); }
    public static void SetVisTestFlags(VVisibilityData* pVisData, int iFlags) { pVisData->SetVisTestFlags(iFlags); }

    public static void SetMeshResourceFlag(VBaseMesh* pMesh, bool bStatus) { pMesh->m_bResourceFlag = bStatus; }
    public static void SetMeshStateFlag(VBaseMesh* pMesh, bool bStatus) { pMesh->m_bStateFlag = bStatus; }

    public static void SetBlurPasses(CubeMapHandle_cl* pHandle, int iPasses) { pHandle->m_iBlurPasses = iPasses; }
    public static void SetAutoGenMipMaps(CubeMapHandle_cl* pHandle, bool bStatus) { pHandle->m_bAutoGenMipMaps = bStatus; }
    /// <summary>
    /// Only counts the request in m_iUpdateRequests. No scene is rendered into a cube map here,
    /// unlike the engine, where an update re-renders the cube map.
    /// </summary>
    public static void UpdateCubemap(CubeMapHandle_cl* pHandle) { pHandle->m_iUpdateRequests++; }
    public static void SetRenderFilterMask(CubeMapHandle_cl* pHandle, int iMask) { pHandle->m_iRenderFilterMask = iMask; }
    public static void SetClipPlanes(CubeMapHandle_cl* pHandle, float fNear, float fFar) { pHandle->m_fNearClip = fNear; pHandle->m_fFarClip = fFar; }
    public static void SetContinuousUpdate(CubeMapHandle_cl* pHandle, bool bStatus) { pHandle->m_bContinuousUpdate = bStatus; }
    public static void SetUpdateInterval(CubeMapHandle_cl* pHandle, float fInterval, int iUnused) { pHandle->m_fUpdateInterval = fInterval; }
    public static void SetAlternatingUpdate(CubeMapHandle_cl* pHandle, bool bStatus) { pHandle->m_bAlternatingUpdate = bStatus; }

    public static VisObject3D_cl* GetParent(VisObject3D_cl* pObj) { return pObj->m_pParent; }

    public static int HasModuleSystemParent(VisModuleSystemParent_cl* pParent) { return pParent->m_pParentModuleSystem != null ? 1 : 0; }

    /// <summary>Places the proxy at its bone: the parent entity's position plus the bone's translation in the model
    /// (the entity's rotation is not applied to it), and the entity's orientation.</summary>
    public static void UpdateBoneTransform(VSkeletalBoneProxyObject* pProxy)
    {
      VisBaseEntity_cl* pEntity = (VisBaseEntity_cl*)pProxy->m_Object3D.m_pParent;
      if (pEntity == null || pEntity->m_pMesh == null || pEntity->m_pMesh->m_pSkeleton == null || pProxy->m_iBoneIndex < 0)
        return;
      VisSkeletalBone_cl* pBone = GetBone(pEntity->m_pMesh->m_pSkeleton, pProxy->m_iBoneIndex);
      hkvVec3 pos = pEntity->m_Object3D.m_vPosition;
      pProxy->m_Object3D.m_vPosition = new hkvVec3(pos.x + pBone->m_vLocalTranslation.x, pos.y + pBone->m_vLocalTranslation.y, pos.z + pBone->m_vLocalTranslation.z);
      pProxy->m_Object3D.m_vOrientation = pEntity->m_Object3D.m_vOrientation;
    }
  }

  public static class Native
  {
    public const int V_FLAG_IS_VISIBLE = 1;
  }
}
