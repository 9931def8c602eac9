internal unsafe partial class Module1
{
    internal static VGMeshProxy* AssignMeshProxy(VGMeshProxy* self, VGMeshProxy* rhs) {
      *(int*)((byte*)self + 88) = *(int*)((byte*)rhs + 88);
      *(int*)((byte*)self + 92) = *(int*)((byte*)rhs + 92);
      *(int*)((byte*)self + 96) = *(int*)((byte*)rhs + 96);
      *(int*)((byte*)self + 100) = *(int*)((byte*)rhs + 100);
      *(int*)((byte*)self + 104) = *(int*)((byte*)rhs + 104);
      *(int*)((byte*)self + 108) = *(int*)((byte*)rhs + 108);
      *(int*)((byte*)self + 112) = *(int*)((byte*)rhs + 112);
      *(float*)((byte*)self + 116) = *(float*)((byte*)rhs + 116);
      *(float*)((byte*)self + 120) = *(float*)((byte*)rhs + 120);
      *(float*)((byte*)self + 124) = *(float*)((byte*)rhs + 124);
      *(float*)((byte*)self + 128) = *(float*)((byte*)rhs + 128);
      *(float*)((byte*)self + 132) = *(float*)((byte*)rhs + 132);
      *((byte*)self + 136) = *((byte*)rhs + 136);
      *((byte*)self + 137) = *((byte*)rhs + 137);
      *((byte*)self + 138) = *((byte*)rhs + 138);
      *(int*)((byte*)self + 140) = *(int*)((byte*)rhs + 140);
      *(int*)((byte*)self + 144) = *(int*)((byte*)rhs + 144);
      cys((VString*)((byte*)self + 148), (VString*)((byte*)rhs + 148));
      cys((VString*)((byte*)self + 152), (VString*)((byte*)rhs + 152));
      bjb((VGNode*)self, (VGNode*)rhs);
      VGMeshProxy* source;
      if (rhs != null)
        source = (VGMeshProxy*)((byte*)rhs + 80);
      else
        source = null;
      AssignInstantiable((VGInstantiable*)((byte*)self + 80), (VGInstantiable*)source);
      return self;
    }
    internal static VGInstantiable* AssignInstantiable(VGInstantiable* self, VGInstantiable* rhs) {
      cys((VString*)((byte*)self + 4), (VString*)((byte*)rhs + 4));
      return self;
    }
    internal static VGPath.ControlPoint* ConstructControlPoint(VGPath.ControlPoint* self) {
      InitVec3((hkvVec3*)((byte*)self + 8), 0.0f);
      InitVec3((hkvVec3*)((byte*)self + 20), 0.0f);
      InitVec3((hkvVec3*)((byte*)self + 32), 0.0f);
      return self;
    }
    internal static void CopyDummyToInstance(VGDummy* self, VGInstance* inst) {
      bis((VGNameable*)inst, bir((VGNameable*)((byte*)self - 80)));
      bix((VGTransformable*)((byte*)inst + 8), biw((VGTransformable*)((byte*)self - 80 + 8)));
    }
    
    internal static void CopyInstanceToDummy(VGDummy* self, VGInstance* inst) {
      bis((VGNameable*)((byte*)self - 80), bir((VGNameable*)inst));
      bix((VGTransformable*)((byte*)self - 80 + 8), biw((VGTransformable*)((byte*)inst + 8)));
    }
    
    internal static VGDummy* AssignDummy(VGDummy* self, VGDummy* rhs) {
      bjb((VGNode*)self, (VGNode*)rhs);
      VGDummy* source;
      if (rhs != null)
        source = (VGDummy*)((byte*)rhs + 80);
      else
        source = null;
      AssignInstantiable((VGInstantiable*)((byte*)self + 80), (VGInstantiable*)source);
      return self;
    }
    
    internal static int GetMeshCount(VGScene* self) {
      return GetMeshListCount((jf*)((byte*)self + 4));
    }
    internal static VGMesh* GetMesh(VGScene* self, int i) {
      return *GetMeshAt((jf*)((byte*)self + 4), i);
    }
    internal static int GetGeometryItemCount(VGScene* self) {
      return GetGeometryListCount((jl*)((byte*)self + 100));
    }
    internal static VGGeometryInfo* GetGeometryItem(VGScene* self, int i) {
      return *GetGeometryAt((jl*)((byte*)self + 100), i);
    }
    internal static hq* GetSceneIndexArray(VGScene* self) {
      return (hq*)((byte*)self + 180);
    }
    internal static void SetBakeFlags(VGProcessor_Baker* self, VGProcessor_Baker.BakeFlags e) {
      *(int*)((byte*)self + 8) = (int)e;
    }
    internal static void SetRecenteringMode(VGProcessor_Recenterer* self, VGProcessor_Recenterer.RecenteringMode mode) {
      *(int*)((byte*)self + 72) = (int)mode;
    }
    internal static void SetImporterDataFormat(VGProcessor_VisionImporter* self, VGVisionImporterExporter.DataFormat df) {
      *(int*)((byte*)self + 8) = (int)df;
    }
    internal static void SetImporterInputStream(VGProcessor_VisionImporter* self, IVFileInStream* @is) {
      *(int*)((byte*)self + 12) = (int)@is;
    }
    internal static void SetExporterDataFormat(VGProcessor_VisionExporter* self, VGVisionImporterExporter.DataFormat df) {
      *(int*)((byte*)self + 8) = (int)df;
    }
    internal static void SetExporterOutputStream(VGProcessor_VisionExporter* self, IVFileOutStream* os) {
      *(int*)((byte*)self + 24) = (int)os;
    }
    internal static VGBackend* ConstructBackend(VGBackend* self) {
      ConstructProcessorList((iq*)self);
      return self;
    }
    internal static void DestructBackend(VGBackend* self) {
      boq((iq*)self);
    }
    internal static void AddProcessor(VGBackend* self, VGProcessor* p) {
      PushBackProcessor((iq*)self, p);
    }
    internal static VisionManaged.MaterialMappingEntry_t* ConstructMappingEntry(VisionManaged.MaterialMappingEntry_t* self) {
      *(int*)self = 0;
      return self;
    }
    internal static void DestructMappingEntry(VisionManaged.MaterialMappingEntry_t* self) {}

    internal static void InitMappingEntry(VisionManaged.MaterialMappingEntry_t* self, VisStaticSubmeshInstance_cl* pSubMeshInst, VGMaterial* pMaterial) {
      *(int*)self = (int)pMaterial;
      *(int*)((byte*)self + 4) = (int)pSubMeshInst;
    }
    internal static VGMaterial* FindMaterial(VisionManaged.MaterialMappingTable* self, VisStaticSubmeshInstance_cl* pSubMeshInst, int* index) {
      VisionManaged.MaterialMappingEntry_t* entry;
      VisSurface_cl* entrySurface, surface;
      VisStaticGeometryInstance_cl* entryInstance;
      VisStaticGeometryInstance_cl* instance = (VisStaticGeometryInstance_cl*)pSubMeshInst;

      entry = GetMappingEntryData((js*)((byte*)self + 4));
      surface = daa(GetSurface(instance));
      for (int i = 0; i < *(int*)self; ++i) {
        entryInstance = *(VisStaticGeometryInstance_cl**)((byte*)entry + 4);
        entrySurface = daa(GetSurface(entryInstance));
        if (surface == entrySurface || czz(surface, entrySurface)) {
          if (btc(entryInstance, 0) == btc(instance, 0) && btc(entryInstance, 1) == btc(instance, 1) && btc(entryInstance, 2) == btc(instance, 2) && btc(entryInstance, 3) == btc(instance, 3)) {
            if (index != null)
              *index = i;
            return *(VGMaterial**)entry;
          }
        }
        entry = (VisionManaged.MaterialMappingEntry_t*)((byte*)entry + 8);
      }
      return null;
    }
    internal static int AddMapping(VisionManaged.MaterialMappingTable* self, VisStaticSubmeshInstance_cl* pSubMeshInst, VGMaterial* pMaterial) {
      int result;
      VisionManaged.MaterialMappingEntry_t* entry;

      entry = GetMappingEntryAt((js*)((byte*)self + 4), (uint)*(int*)self);
      InitMappingEntry(entry, pSubMeshInst, pMaterial);
      result = *(int*)self;
      ++*(int*)self;
      return result;
    }
    internal static int GetOrAddGeometryItem(VGScene* scene, VGGeometryInfo* info) {
      int result, index;

      result = GetGeometryItemCount(scene);
      for (index = 0; index < result; ++index) {
        if (bjp(GetGeometryItem(scene, index), info))
          return index;
      }
      bkr(scene, info);
      return result;
    }
    internal static hr* ConstructPathString(hr* self, sbyte* pszString) {
      InitPathString(self);
      AssignPathString(self, pszString);
      return self;
    }
    internal static sbyte* GetPathStringChars(hr* self) {
      sbyte* result;
      result = (sbyte*)self;
      return result;
    }
    internal static ht* ConstructPointerList(ht* self, int iInitCapacity) {
      *(int*)((byte*)self + 4) = 0;
      *(int*)self = 0;
      *(int*)((byte*)self + 8) = 0;
      ReservePointerList(self, iInitCapacity);
      return self;
    }
    internal static void DestructPointerList(ht* self) {
      bnn(self);
      if (*(int*)((byte*)self + 8) != 0) {
        bib(*(int*)((byte*)self + 8));
        *(int*)((byte*)self + 8) = 0;
      }
    }
    internal static int GetPointerListCount(ht* self) {
      int result;
      result = *(int*)self;
      return result;
    }
    internal static hu* ConstructVisibilityObjectPtr(hu* self) {
      *(int*)self = 0;
      return self;
    }
    internal static void DestructVisibilityObjectPtr(hu* self) {
      if (*(int*)self != 0)
        cxu(*(VisObject3D_cl**)self);
    }
    internal static VisStaticMeshInstance_cl* GetMeshInstancePtr(hg* self) {
      VisStaticMeshInstance_cl* result;
      result = *(VisStaticMeshInstance_cl**)self;
      return result;
    }
    internal static int GetIndexArraySize(hq* self) {
      int result;
      result = GetIndexArrayCount(self);
      return result;
    }
    internal static int PushBackProcessor(iq* self, VGProcessor* newElement) {
      int result;
      result = AppendProcessor(self, newElement);
      return result;
    }
    internal static ir* ConstructBitField(ir* self, int iBitCount) {
      *(int*)self = iBitCount;
      *(int*)((byte*)self + 4) = (int)((byte*)self + 8);
      bnq(self, iBitCount, 0);
      return self;
    }
    internal static void DestructBitField(ir* self) {
      ClearBitField(self);
    }
    internal static void DestructVisibilityObjectList(it* self) {
      dak((VPList*)self);
    }
    internal static int IndexOfPointer(ht* self, VisVisibilityObject_cl* pElement) {
      int result;
      result = cyp(*(int*)((byte*)self + 8), *(int*)self, (void*)pElement);
      return result;
    }
    internal static void ReservePointerList(ht* self, int iCount) {
      *(int*)((byte*)self + 8) = (int)cxt(*(int*)((byte*)self + 8), (int*)((byte*)self + 4), iCount);
    }
    internal static void ClearBitField(ir* self) {
      if (*(int*)((byte*)self + 4) != (int)((byte*)self + 8) && *(int*)((byte*)self + 4) != 0) {
        bib(*(int*)((byte*)self + 4));
        *(int*)((byte*)self + 4) = 0;
      }
      *(int*)self = 0;
      *(int*)((byte*)self + 4) = (int)((byte*)self + 8);
    }
    internal static int GetBitFieldWordCount(ir* self) {
      int result;
      result = (*(int*)self + 31) >> 5;
      return result;
    }
    internal static hw* CopyConstructArray(hw* self, hw* other) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      bnv(self, other);
      return self;
    }
    internal static hkvVec2* GetVec2At(iz* self, int nIndex) {
      return bpa(self, nIndex);
    }
    internal static hq* CopyConstructArray(hq* self, hq* other) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      bob(self, other);
      return self;
    }
    internal static int GetIndexArrayCount(hq* self) {
      int result;
      result = *(int*)((byte*)self + 4);
      return result;
    }
    internal static int* GetIndexAt(hq* self, int nIndex) {
      return bpc(self, nIndex);
    }
    internal static int AddTriangle(jb* self, VGTriangleList.Triangle* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      bpf(self, position, newElement);
      return position;
    }
    internal static je* CopyConstructArray(je* self, je* other) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      bpi(self, other);
      return self;
    }
    internal static int GetMeshListCount(jf* self) {
      int result;
      result = *(int*)((byte*)self + 4);
      return result;
    }
    internal static VGMesh** GetMeshAt(jf* self, int nIndex) {
      return bpk(self, nIndex);
    }
    internal static int AddMesh(jf* self, VGMesh* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      bpl(self, position, newElement);
      return position;
    }
    internal static int AddMaterial(jk* self, VGMaterial* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      bpn(self, position, newElement);
      return position;
    }
    internal static int GetGeometryListCount(jl* self) {
      return *(int*)((byte*)self + 4);
    }
    internal static VGGeometryInfo** GetGeometryAt(jl* self, int nIndex) {
      return bpp(self, nIndex);
    }
    internal static int AddGeometry(jl* self, VGGeometryInfo* newElement) {
      int result;

      result = *(int*)((byte*)self + 4);
      bpq(self, result, newElement);
      return result;
    }
    internal static iq* ConstructProcessorList(iq* self) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      return self;
    }
    internal static int AppendProcessor(iq* self, VGProcessor* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      bpv(self, position, newElement);
      return position;
    }
    internal static VisionManaged.MaterialMappingEntry_t* GetMappingEntryAt(js* self, uint index) {
      if (index >= (uint)*(int*)((byte*)self + 12))
        bpx(self, GetGrowSize((uint)*(int*)((byte*)self + 12), index + 1u));
      return (VisionManaged.MaterialMappingEntry_t*)(*(int*)self + (int)(index * 8u));
    }
    internal static VisionManaged.MaterialMappingEntry_t* GetMappingEntryData(js* self) {
      return *(VisionManaged.MaterialMappingEntry_t**)self;
    }
    internal static void ConstructVec3Elements(hkvVec3* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements++;
      }
    }
    internal static void ConstructIntElements(int* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements++;
      }
    }
    internal static void CopyIntElements(int* pDest, int* pSrc, int nCount) {
      while (nCount != 0) {
        --nCount;
        *pDest++ = *pSrc++;
      }
    }
    internal static void ConstructTriangleElements(VGTriangleList.Triangle* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements = (VGTriangleList.Triangle*)((byte*)pElements + 36);
      }
    }
    internal static void ConstructControlPointElements(VGPath.ControlPoint* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements = (VGPath.ControlPoint*)((byte*)pElements + 44);
      }
    }
    internal static void ConstructMeshPointerElements(VGMesh** pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements++;
      }
    }
    internal static void ConstructMaterialPointerElements(VGMaterial** pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements++;
      }
    }
    internal static void ConstructGeometryPointerElements(VGGeometryInfo** pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements++;
      }
    }
    internal static void ConstructProcessorPointerElements(VGProcessor** pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements++;
      }
    }
    internal static uint GetGrowSize(uint iCurrentSize, uint iRequiredSize) {
      uint result;

      result = iCurrentSize;
      if (iCurrentSize < 0x10)
        result = 16;
      while (result < iRequiredSize)
        result *= 2;
      return result;
    }
    internal static void DestructMappingEntryElements(VisionManaged.MaterialMappingEntry_t* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        DeleteMappingEntry(pElements, 0u);
        pElements = (VisionManaged.MaterialMappingEntry_t*)((byte*)pElements + 8);
      }
    }
    internal static void* DeleteMappingEntry(VisionManaged.MaterialMappingEntry_t* self, uint flags) {
      DestructMappingEntry(self);
      if ((flags & 1) != 0)
        delete((void*)self);
      return self;
    }
    internal static void* DeleteString(VString* self, uint flags) {
      cxm(self);
      if ((flags & 1) != 0)
        delete((void*)self);
      return self;
    }
    internal static void delete(void* pointer, void* place) {}
    internal static void* @new(uint size, void* _Where) {
      return _Where;
    }
    internal static int Max(int t1, int t2) {
      int result;
      if (t1 < t2)
        result = t2;
      else
        result = t1;
      return result;
    }
    internal static int GetMax(int t1, int t2) {
      int result;
      result = Max(t1, t2);
      return result;
    }
    internal static void CopyPathString(hr* self, sbyte* pStr, int iLength) {
      if (pStr != null) {
        int count;
        if (iLength < 0) {
          count = 4097;
        }
        else {
          count = iLength + 1;
        }
        vstrncpy((sbyte*)self, pStr, (uint)count);
      }
      else {
        *(sbyte*)self = 0;
      }
    }
    internal static hr* AssignPathString(hr* self, sbyte* pStr) {
      CopyPathString(self, pStr, -1);
      return self;
    }
    internal static void InitPathString(hr* self) {
      *(sbyte*)self = 0;
    }
    internal static void SetObjectFlag(VTypedObject* self, VObjectFlags_e eFlag) {
      *(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) | (int)eFlag;
    }
    internal static void SetVisibilityObject(VisStaticGeometryInstance_cl* self, VisVisibilityObject_cl* pVisObj) {
      AssignVisibilityObjectPtr((hu*)((byte*)self + 92), pVisObj);
    }
    internal static void SetTexturePtr(gy* self, VTextureObject* pPtr) {
      VTextureObject* previous;

      if (*(VTextureObject**)self != pPtr) {
        previous = *(VTextureObject**)self;
        *(VTextureObject**)self = pPtr;
        if (pPtr != null)
          cwm((VManagedResource*)pPtr);
        if (previous != null)
          cwn((VManagedResource*)previous);
      }
    }
    internal static gy* AssignTexturePtr(gy* self, VTextureObject* pPtr) {
      SetTexturePtr(self, pPtr);
      return self;
    }
    internal static int GetSubmeshWord54(VBaseSubmesh* self) {
      int result;

      result = *(short*)((byte*)self + 54);
      return result;
    }
    internal static void SetGeometryInstanceStatus(VisStaticGeometryInstance_cl* self, bool bStatus) {
      *(bool*)((byte*)self + 144) = bStatus;
    }
    internal static bool IsGeometryInfoFlagSet(VBaseGeometryInfo* self) {
      bool result;

      if ((*(ushort*)((byte*)self + 12) & 1) != 0)
        result = true;
      else
        result = false;
      return result;
    }
    internal static void SetClipDistance(VVisibilityData* self, float fClipDistance) {
      *(float*)((byte*)self + 32) = fClipDistance;
    }
    internal static VisVisibilityObject_cl* GetVisibilityObjectPtr(hu* self) {
      VisVisibilityObject_cl* result;
      result = *(VisVisibilityObject_cl**)self;
      return result;
    }
    internal static float GetClipDistance(VVisibilityData* self) {
      float result;
      result = *(float*)((byte*)self + 32);
      return result;
    }
    internal static uint GetVisibilityFlags(VVisibilityData* self) {
      uint result;
      result = (uint)*(int*)((byte*)self + 28);
      return result;
    }
    internal static int GetVisibilityObjectState(VisVisibilityObject_cl* self) {
      int result;
      result = *(int*)((byte*)self + 424);
      return result;
    }
    internal static hkvAlignedBBox* GetVisibilityObjectBox(VisVisibilityObject_cl* self) {
      hkvAlignedBBox* result;
      result = (hkvAlignedBBox*)((byte*)self + 284);
      return result;
    }
    internal static void SetVisibilityObjectPtr(hu* self, VisVisibilityObject_cl* pPtr) {
      VisVisibilityObject_cl* previous;

      if (*(VisVisibilityObject_cl**)self != pPtr) {
        previous = *(VisVisibilityObject_cl**)self;
        *(VisVisibilityObject_cl**)self = pPtr;
        if (pPtr != null)
          bgd((VRefCounter*)((byte*)pPtr + 88));
        if (previous != null)
          cxu((VisObject3D_cl*)previous);
      }
    }
    internal static hu* AssignVisibilityObjectPtr(hu* self, VisVisibilityObject_cl* pPtr) {
      SetVisibilityObjectPtr(self, pPtr);
      return self;
    }
    internal static void SetMeshInstancePosition(VisStaticMeshInstance_cl* self, hkvVec3* vPos) {
      SetVec4(
        (hkvVec4*)((byte*)self + 272),
        *(float*)vPos,
        *(float*)((byte*)vPos + 4),
        *(float*)((byte*)vPos + 8),
        *(float*)((byte*)self + 284));
    }
    internal static void SetObjectKey(VisObjectKey_cl* self, sbyte* pszChar) {
      cys((VString*)self, pszChar);
    }
    internal static void SetMeshInstanceStatus(VisStaticMeshInstance_cl* self, bool bStatus) {
      *(bool*)((byte*)self + 165) = bStatus;
    }
    internal static void AdjustLods(VisStaticMeshInstance_cl* self, float fNear, float fFar, hkvVec3* pvClipRefPosition) {
      int lod;

      for (lod = 0; lod < *(int*)((byte*)self + 92); ++lod) {
        cyv(
          *(int*)((byte*)self + 96) + lod * 176 + 8,
          fNear,
          fFar, pvClipRefPosition);
      }
    }
    internal static void SetResourceMask(VManagedResource* self, int iMask) {
      *(short*)((byte*)self + 24) = (short)(*(ushort*)((byte*)self + 24) | iMask);
    }
    internal static VString* GetProjectSubDir(VisEditorManager_cl* self) {
      return (VString*)((byte*)self + 176);
    }
    internal static hkvMat4* GetMeshInstanceTransform(VisStaticMeshInstance_cl* self) {
      return (hkvMat4*)((byte*)self + 100);
    }
    internal static hkvVec3* GetMeshInstancePosition(VisStaticMeshInstance_cl* self) {
      return (hkvVec3*)((byte*)self + 272);
    }
    internal static VisVisibilityObject_cl* GetConstVisibilityObjectPtr(hu* self) {
      VisVisibilityObject_cl* result;
      result = *(VisVisibilityObject_cl**)self;
      return result;
    }
    internal static VisVisibilityObject_cl* GetVisibilityObject(VisStaticGeometryInstance_cl* self) {
      VisVisibilityObject_cl* result;

      result = GetConstVisibilityObjectPtr((hu*)((byte*)self + 92));
      return result;
    }
    internal static int GetLodCount(VisStaticMeshInstance_cl* self) {
      int result;
      result = *(int*)((byte*)self + 92);
      return result;
    }
    internal static hkvVec3* InitVec3(hkvVec3* self, float xyz) {
      *(float*)self = xyz;
      *((float*)self + 1) = xyz;
      *((float*)self + 2) = xyz;
      return self;
    }
    internal static int GetSubmeshWord52(VBaseSubmesh* self) {
      int result;
      result = *(short*)((byte*)self + 52);
      return result;
    }
    internal static hkvVec4* GetGeometryInstanceVector(VisStaticGeometryInstance_cl* self) {
      hkvVec4* result;
      result = (hkvVec4*)((byte*)self + 112);
      return result;
    }
    internal static void GetSubmeshIndexRange(VBaseSubmesh* self, int* iStart, int* iNumIndices) {
      *iStart = *(int*)((byte*)self + 32);
      *iNumIndices = *(int*)((byte*)self + 36);
    }
    internal static int GetMeshValue72(VBaseMesh* self) {
      int result;
      result = *(int*)((byte*)self + 72);
      return result;
    }
    internal static void SetVec4(hkvVec4* self, float _x, float _y, float _z, float _w) {
      *(float*)self = _x;
      *((float*)self + 1) = _y;
      *((float*)self + 2) = _z;
      *((float*)self + 3) = _w;
    }
    internal static hkvVec4* InitRandomVec4(hkvVec4* self) {
      *(float*)self = bio();
      *((float*)self + 1) = bio();
      *((float*)self + 2) = bio();
      *((float*)self + 3) = bio();
      return self;
    }
    internal static int HasDescriptorSlot4(VisMBVertexDescriptor_t* self) {
      int result;
      if (*(short*)((byte*)self + 4) != -1)
        result = 1;
      else
        result = 0;
      return result;
    }
    internal static int HasDescriptorSlot6(VisMBVertexDescriptor_t* self) {
      int result;
      if (*(short*)((byte*)self + 6) != -1)
        result = 1;
      else
        result = 0;
      return result;
    }
    internal static int GetFormatBits(int iValue) {
      return iValue & 0xFFF;
    }
    internal static int HasDescriptorSlot2(VisMBVertexDescriptor_t* self) {
      int result;
      if (*(short*)((byte*)self + 2) != -1)
        result = 1;
      else
        result = 0;
      return result;
    }
    internal static void ResetVertexDescriptor(VisMBVertexDescriptor_t* self) {
      *(short*)self = 0;
      *(short*)((byte*)self + 40) = -1;
      *(short*)((byte*)self + 6) = -1;
      *(short*)((byte*)self + 4) = -1;
      *(short*)((byte*)self + 2) = -1;
      for (int i = 0; i < 16; ++i)
        *(short*)((byte*)self + 8 + i * 2) = -1;
      *(int*)((byte*)self + 44) = 0;
      *(sbyte*)((byte*)self + 43) = 0;
      *(sbyte*)((byte*)self + 42) = -1;
    }
    internal static VisMBVertexDescriptor_t* ConstructVertexDescriptor(VisMBVertexDescriptor_t* self) {
      ResetVertexDescriptor(self);
      return self;
    }
    internal static int GetMeshBufferValue112(VisMeshBuffer_cl* self) {
      int result;
      result = *(int*)((byte*)self + 112);
      return result;
    }
    internal static VisMeshBuffer_cl.MB_PrimitiveType_e GetPrimitiveType(VisMeshBuffer_cl* self) {
      VisMeshBuffer_cl.MB_PrimitiveType_e result;
      result = (VisMeshBuffer_cl.MB_PrimitiveType_e)(*(sbyte*)((byte*)self + 88));
      return result;
    }
    internal static VisMeshBuffer_cl* GetMeshBufferFromPtr(gb* self) {
      VisMeshBuffer_cl* result;
      result = *(VisMeshBuffer_cl**)self;
      return result;
    }
    internal static VisMeshBuffer_cl* GetMeshBuffer(VBaseMesh* self) {
      VisMeshBuffer_cl* result;
      result = GetMeshBufferFromPtr((gb*)((byte*)self + 76));
      return result;
    }
    internal static VisStaticMesh_cl* GetStaticMeshFromPtr(gz* self) {
      VisStaticMesh_cl* result;
      result = *(VisStaticMesh_cl**)self;
      return result;
    }
    internal static VisStaticMesh_cl* GetStaticMesh(VisStaticMeshInstance_cl* self) {
      VisStaticMesh_cl* result;
      result = GetStaticMeshFromPtr((gz*)((byte*)self + 168));
      return result;
    }
    internal static VTextureObject* GetTextureFromPtr(gy* self) {
      VTextureObject* result;
      result = *(VTextureObject**)self;
      return result;
    }
    internal static VisSurface_cl* GetSurface(VisStaticGeometryInstance_cl* self) {
      VisSurface_cl* result;
      result = *(VisSurface_cl**)((byte*)self + 76);
      return result;
    }
    internal static VSimpleRenderState_t* ConstructRenderState(VSimpleRenderState_t* self, int iTransp, int iFlags) {
      *(int*)self = 0;
      *(sbyte*)self = (sbyte)iTransp;
      *(short*)((byte*)self + 2) = (short)iFlags;
      return self;
    }
    internal static bool IsEditorFlagSet(VisEditorManager_cl* self) {
      bool result;
      result = *((byte*)self + 160) != 0;
      return result;
    }
    internal static bool IsEditorMode2Or3(VisEditorManager_cl* self) {
      bool result;
      if (!IsEditorFlagSet(self))
        result = true;
      else if (*(int*)((byte*)self + 164) == 2 || *(int*)((byte*)self + 164) == 3)
        result = true;
      else
        result = false;
      return result;
    }
    internal static bool IsEditorMode1To3(VisEditorManager_cl* self) {
      bool result;

      if (!IsEditorFlagSet(self))
        result = true;
      else if (*(int*)((byte*)self + 164) == 1 || IsEditorMode2Or3(self))
        result = true;
      else
        result = false;
      return result;
    }
    internal static bool Vec3Equals(hkvVec3* self, hkvVec3* rhs) {
      bool result;
      float x, y, z;

      bii(self);
      bii(rhs);
      x = *(float*)rhs;
      y = *((float*)rhs + 1);
      z = *((float*)rhs + 2);
      if (*(float*)self == x && *((float*)self + 1) == y && *((float*)self + 2) == z)
        result = true;
      else
        result = false;
      return result;
    }
}
