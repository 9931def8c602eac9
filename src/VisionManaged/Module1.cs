internal unsafe partial class Module1
{
    /// <summary>
    /// Copies a whole mesh proxy from rhs into self and returns self. The scalar fields at offsets
    /// 88 to 147 are copied first (seven ints, five floats, three bytes, two ints), then the two
    /// strings. After that comes the node part at offset 0, and last the instantiable part at
    /// offset 80.
    /// </summary>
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
      // The two strings at 148 and 152 go through VString_Assign instead of the raw 4-byte copies
      // used above, so string assignment stays with the string type.
      VString_Assign((VString*)((byte*)self + 148), (VString*)((byte*)rhs + 148));
      VString_Assign((VString*)((byte*)self + 152), (VString*)((byte*)rhs + 152));
      // The node part starts at offset 0, so self and rhs can be passed to VGNode_Assign
      // unchanged.
      VGNode_Assign((VGNode*)self, (VGNode*)rhs);
      VGMeshProxy* source;
      // The pointer is moved to the instantiable part at offset 80 only when rhs is non-null, so a
      // null rhs reaches AssignInstantiable as null rather than as address 80.
      if (rhs != null)
        source = (VGMeshProxy*)((byte*)rhs + 80);
      else
        source = null;
      // Both self and rhs keep their instantiable part 80 bytes in, the same place AssignDummy
      // uses.
      AssignInstantiable((VGInstantiable*)((byte*)self + 80), (VGInstantiable*)source);
      return self;
    }
    /// <summary>
    /// Assigns only the string at offset 4 and leaves the first 4 bytes of self as they were.
    /// </summary>
    internal static VGInstantiable* AssignInstantiable(VGInstantiable* self, VGInstantiable* rhs) {
      VString_Assign((VString*)((byte*)self + 4), (VString*)((byte*)rhs + 4));
      return self;
    }
    /// <summary>
    /// Sets the three vectors at offsets 8, 20 and 32 to zero. They are 12 bytes apart, three
    /// floats each, and end at 44, the stride that ConstructControlPointElements steps by. Bytes 0
    /// to 7 are not written.
    /// </summary>
    internal static VGPath.ControlPoint* ConstructControlPoint(VGPath.ControlPoint* self) {
      InitVec3((hkvVec3*)((byte*)self + 8), 0.0f);
      InitVec3((hkvVec3*)((byte*)self + 20), 0.0f);
      InitVec3((hkvVec3*)((byte*)self + 32), 0.0f);
      return self;
    }
    /// <summary>
    /// self points at the dummy part, which sits 80 bytes into its node, so subtracting 80 reaches
    /// the node. Its name, and its transformable part 8 bytes further on, are read and written into
    /// the instance's name and its transformable at offset 8.
    /// </summary>
    internal static void CopyDummyToInstance(VGDummy* self, VGInstance* inst) {
      VGNameable_SetName((VGNameable*)inst, VGNameable_GetName((VGNameable*)((byte*)self - 80)));
      VGTransformable_SetWorldMatrix((VGTransformable*)((byte*)inst + 8), VGTransformable_GetWorldMatrix((VGTransformable*)((byte*)self - 80 + 8)));
    }
    
    /// <summary>
    /// Does the reverse of CopyDummyToInstance: the instance's name and world matrix overwrite the
    /// node that holds this dummy part, using the same 80-byte back step and 8-byte transformable
    /// offset.
    /// </summary>
    internal static void CopyInstanceToDummy(VGDummy* self, VGInstance* inst) {
      VGNameable_SetName((VGNameable*)((byte*)self - 80), VGNameable_GetName((VGNameable*)inst));
      VGTransformable_SetWorldMatrix((VGTransformable*)((byte*)self - 80 + 8), VGTransformable_GetWorldMatrix((VGTransformable*)((byte*)inst + 8)));
    }
    
    /// <summary>
    /// Assigns the node part and then the instantiable part at offset 80, in the same order and
    /// with the same null handling as AssignMeshProxy, but with no extra fields.
    /// </summary>
    internal static VGDummy* AssignDummy(VGDummy* self, VGDummy* rhs) {
      VGNode_Assign((VGNode*)self, (VGNode*)rhs);
      VGDummy* source;
      if (rhs != null)
        source = (VGDummy*)((byte*)rhs + 80);
      else
        source = null;
      AssignInstantiable((VGInstantiable*)((byte*)self + 80), (VGInstantiable*)source);
      return self;
    }
    
    /// <summary>
    /// The scene keeps its mesh list 4 bytes in. The count is read from that list's offset 4, like
    /// every list count in this class.
    /// </summary>
    internal static int GetMeshCount(VGScene* self) {
      return GetMeshListCount((VGMeshList*)((byte*)self + 4));
    }
    /// <summary>
    /// GetMeshAt returns the address of the slot, and the dereference turns it into the mesh
    /// pointer stored there.
    /// </summary>
    internal static VGMesh* GetMesh(VGScene* self, int i) {
      return *GetMeshAt((VGMeshList*)((byte*)self + 4), i);
    }
    /// <summary>
    /// The geometry info list sits at offset 100 of the scene. GetOrAddGeometryItem builds on this
    /// count and on GetGeometryItem.
    /// </summary>
    internal static int GetGeometryItemCount(VGScene* self) {
      return GetGeometryListCount((VGGeometryInfoList*)((byte*)self + 100));
    }
    internal static VGGeometryInfo* GetGeometryItem(VGScene* self, int i) {
      return *GetGeometryAt((VGGeometryInfoList*)((byte*)self + 100), i);
    }
    /// <summary>
    /// Returns the address of the index array stored inside the scene at offset 180, so changes
    /// made through it change the scene itself.
    /// </summary>
    internal static IndexArray* GetSceneIndexArray(VGScene* self) {
      return (IndexArray*)((byte*)self + 180);
    }
    /// <summary>
    /// Stores the flags enum as a plain int at offset 8 of the baker. Combined flags are stored as
    /// one value.
    /// </summary>
    internal static void SetBakeFlags(VGProcessor_Baker* self, VGProcessor_Baker.BakeFlags e) {
      *(int*)((byte*)self + 8) = (int)e;
    }
    internal static void SetRecenteringMode(VGProcessor_Recenterer* self, VGProcessor_Recenterer.RecenteringMode mode) {
      *(int*)((byte*)self + 72) = (int)mode;
    }
    internal static void SetImporterDataFormat(VGProcessor_VisionImporter* self, VGVisionImporterExporter.DataFormat df) {
      *(int*)((byte*)self + 8) = (int)df;
    }
    /// <summary>
    /// Stores the stream address as a 32-bit value at offset 12. The exporter keeps its stream at
    /// offset 24 instead.
    /// </summary>
    internal static void SetImporterInputStream(VGProcessor_VisionImporter* self, IVFileInStream* @is) {
      *(int*)((byte*)self + 12) = (int)@is;
    }
    internal static void SetExporterDataFormat(VGProcessor_VisionExporter* self, VGVisionImporterExporter.DataFormat df) {
      *(int*)((byte*)self + 8) = (int)df;
    }
    internal static void SetExporterOutputStream(VGProcessor_VisionExporter* self, IVFileOutStream* os) {
      *(int*)((byte*)self + 24) = (int)os;
    }
    /// <summary>
    /// The backend's storage starts with a processor list, so constructing, destroying and adding
    /// processors all forward to that list at offset 0.
    /// </summary>
    internal static VGBackend* ConstructBackend(VGBackend* self) {
      ConstructProcessorList((VGProcessorList*)self);
      return self;
    }
    internal static void DestructBackend(VGBackend* self) {
      VGProcessorList_Destruct((VGProcessorList*)self);
    }
    internal static void AddProcessor(VGBackend* self, VGProcessor* p) {
      PushBackProcessor((VGProcessorList*)self, p);
    }
    /// <summary>
    /// Zeroes only the material pointer at offset 0. The submesh instance pointer at offset 4 is
    /// left as it is until InitMappingEntry sets it.
    /// </summary>
    internal static VisionManaged.MaterialMappingEntry_t* ConstructMappingEntry(VisionManaged.MaterialMappingEntry_t* self) {
      *(int*)self = 0;
      return self;
    }
    internal static void DestructMappingEntry(VisionManaged.MaterialMappingEntry_t* self) {}

    /// <summary>
    /// An entry is 8 bytes: the material pointer at 0 and the submesh instance at 4. FindMaterial
    /// and GetMappingEntryAt use this same 8-byte stride.
    /// </summary>
    internal static void InitMappingEntry(VisionManaged.MaterialMappingEntry_t* self, VisStaticSubmeshInstance_cl* pSubMeshInst, VGMaterial* pMaterial) {
      *(int*)self = (int)pMaterial;
      *(int*)((byte*)self + 4) = (int)pSubMeshInst;
    }
    /// <summary>
    /// Linear search of the mapping table: the used count is the int at offset 0 and the entry
    /// array starts at offset 4. The first matching entry wins, so a later duplicate added by
    /// AddMapping is never returned. If nothing matches, including an empty table, it returns null
    /// and leaves *index untouched.
    /// </summary>
    internal static VGMaterial* FindMaterial(VisionManaged.MaterialMappingTable* self, VisStaticSubmeshInstance_cl* pSubMeshInst, int* index) {
      VisionManaged.MaterialMappingEntry_t* entry;
      VisSurface_cl* entrySurface, surface;
      VisStaticGeometryInstance_cl* entryInstance;
      VisStaticGeometryInstance_cl* instance = (VisStaticGeometryInstance_cl*)pSubMeshInst;

      entry = GetMappingEntryData((MaterialMappingEntryArray*)((byte*)self + 4));
      // The surface of the searched instance is passed through daa once here, so the loop compares
      // it with each entry's surface after the same step.
      surface = daa(GetSurface(instance));
      for (int i = 0; i < *(int*)self; ++i) {
        entryInstance = *(VisStaticGeometryInstance_cl**)((byte*)entry + 4);
        entrySurface = daa(GetSurface(entryInstance));
        // Equal surface pointers are accepted without calling czz. Otherwise czz decides whether
        // the two surfaces count as a match.
        if (surface == entrySurface || czz(surface, entrySurface)) {
          // The two instances must give the same btc result for each of the arguments 0 to 3; one
          // difference rejects the entry.
          if (btc(entryInstance, 0) == btc(instance, 0) && btc(entryInstance, 1) == btc(instance, 1) && btc(entryInstance, 2) == btc(instance, 2) && btc(entryInstance, 3) == btc(instance, 3)) {
            // index is optional. When it is non-null it receives the position of the match, for
            // example 2 for the third entry.
            if (index != null)
              *index = i;
            return *(VGMaterial**)entry;
          }
        }
        // Steps to the next 8-byte entry, matching the layout set in InitMappingEntry.
        entry = (VisionManaged.MaterialMappingEntry_t*)((byte*)entry + 8);
      }
      return null;
    }
    /// <summary>
    /// Appends a mapping at position count and returns that position. For example, with count 3 it
    /// fills entry 3, returns 3 and leaves count at 4. GetMappingEntryAt grows the backing array
    /// first when needed, and no check is made for an existing equal mapping.
    /// </summary>
    internal static int AddMapping(VisionManaged.MaterialMappingTable* self, VisStaticSubmeshInstance_cl* pSubMeshInst, VGMaterial* pMaterial) {
      int result;
      VisionManaged.MaterialMappingEntry_t* entry;

      entry = GetMappingEntryAt((MaterialMappingEntryArray*)((byte*)self + 4), (uint)*(int*)self);
      InitMappingEntry(entry, pSubMeshInst, pMaterial);
      // The count is read before it is increased, so the return value is the index of the entry
      // just written.
      result = *(int*)self;
      ++*(int*)self;
      return result;
    }
    /// <summary>
    /// Returns the index of the first geometry item that VGGeometryInfo_Equals calls equal to info.
    /// If none matches, it adds info to the scene and returns the item count taken before adding.
    /// With an empty scene that is 0.
    /// </summary>
    internal static int GetOrAddGeometryItem(VGScene* scene, VGGeometryInfo* info) {
      int result, index;

      result = GetGeometryItemCount(scene);
      for (index = 0; index < result; ++index) {
        if (VGGeometryInfo_Equals(GetGeometryItem(scene, index), info))
          return index;
      }
      VGScene_AddGeometryInfo(scene, info);
      return result;
    }
    /// <summary>
    /// The buffer is made empty first, so a null pszString leaves a valid empty string;
    /// CopyPathString writes only the terminator in that case.
    /// </summary>
    internal static PathString* ConstructPathString(PathString* self, sbyte* pszString) {
      InitPathString(self);
      AssignPathString(self, pszString);
      return self;
    }
    /// <summary>
    /// The characters are stored inline from offset 0, so the struct's own address is the character
    /// pointer.
    /// </summary>
    internal static sbyte* GetPathStringChars(PathString* self) {
      sbyte* result;
      result = (sbyte*)self;
      return result;
    }
    /// <summary>
    /// Pointer list layout: count at offset 0, capacity at 4, buffer at 8. All three are zeroed
    /// before reserving, so ReallocateArray starts from no buffer and capacity 0.
    /// </summary>
    internal static VisibilityObjectArray* ConstructPointerList(VisibilityObjectArray* self, int iInitCapacity) {
      *(int*)((byte*)self + 4) = 0;
      *(int*)self = 0;
      *(int*)((byte*)self + 8) = 0;
      ReservePointerList(self, iInitCapacity);
      return self;
    }
    /// <summary>
    /// Clears the elements and then frees the buffer. Zeroing the buffer field afterwards means a
    /// second call skips DeleteArray.
    /// </summary>
    internal static void DestructPointerList(VisibilityObjectArray* self) {
      VisibilityObjectArray_Clear(self);
      if (*(int*)((byte*)self + 8) != 0) {
        DeleteArray(*(int*)((byte*)self + 8));
        *(int*)((byte*)self + 8) = 0;
      }
    }
    /// <summary>
    /// Reads the element count kept at offset 0, the same count IndexOfPointer searches up to.
    /// </summary>
    internal static int GetPointerListCount(VisibilityObjectArray* self) {
      int result;
      result = *(int*)self;
      return result;
    }
    /// <summary>
    /// Starts the smart pointer empty, so the first assignment through SetVisibilityObjectPtr has
    /// no previous object to release.
    /// </summary>
    internal static VisVisibilityObjectPtr* ConstructVisibilityObjectPtr(VisVisibilityObjectPtr* self) {
      *(int*)self = 0;
      return self;
    }
    /// <summary>
    /// Gives up the one reference this pointer holds, and only when it holds an object.
    /// </summary>
    internal static void DestructVisibilityObjectPtr(VisVisibilityObjectPtr* self) {
      if (*(int*)self != 0)
        Object3D_Release(*(VisObject3D_cl**)self);
    }
    internal static VisStaticMeshInstance_cl* GetMeshInstancePtr(VisStaticMeshInstancePtr* self) {
      VisStaticMeshInstance_cl* result;
      result = *(VisStaticMeshInstance_cl**)self;
      return result;
    }
    internal static int GetIndexArraySize(IndexArray* self) {
      int result;
      result = GetIndexArrayCount(self);
      return result;
    }
    internal static int PushBackProcessor(VGProcessorList* self, VGProcessor* newElement) {
      int result;
      result = AppendProcessor(self, newElement);
      return result;
    }
    /// <summary>
    /// BitField layout: bit count at 0 and data pointer at 4, which starts pointing at inline
    /// storage 8 bytes in. ClearBitField tells heap storage from this inline storage by checking
    /// exactly that address. The bit count and 0 are then passed to bnq.
    /// </summary>
    internal static BitField* ConstructBitField(BitField* self, int iBitCount) {
      *(int*)self = iBitCount;
      *(int*)((byte*)self + 4) = (int)((byte*)self + 8);
      bnq(self, iBitCount, 0);
      return self;
    }
    internal static void DestructBitField(BitField* self) {
      ClearBitField(self);
    }
    internal static void DestructVisibilityObjectList(VisibilityObjectList* self) {
      PList_Destruct((VPList*)self);
    }
    /// <summary>
    /// Searches the buffer at offset 8 over the count at offset 0 and returns whatever
    /// PointerArray_IndexOf reports.
    /// </summary>
    internal static int IndexOfPointer(VisibilityObjectArray* self, VisVisibilityObject_cl* pElement) {
      int result;
      result = PointerArray_IndexOf(*(int*)((byte*)self + 8), *(int*)self, (void*)pElement);
      return result;
    }
    /// <summary>
    /// Passes the current buffer and the address of the capacity field. The returned buffer
    /// replaces the old one at offset 8.
    /// </summary>
    internal static void ReservePointerList(VisibilityObjectArray* self, int iCount) {
      *(int*)((byte*)self + 8) = (int)ReallocateArray(*(int*)((byte*)self + 8), (int*)((byte*)self + 4), iCount);
    }
    /// <summary>
    /// Frees the data only when it is a separate buffer. The inline storage at self + 8 and a null
    /// pointer are never passed to DeleteArray. Afterwards the field holds zero bits and points at
    /// inline storage again, so calling this twice is harmless.
    /// </summary>
    internal static void ClearBitField(BitField* self) {
      if (*(int*)((byte*)self + 4) != (int)((byte*)self + 8) && *(int*)((byte*)self + 4) != 0) {
        DeleteArray(*(int*)((byte*)self + 4));
        *(int*)((byte*)self + 4) = 0;
      }
      *(int*)self = 0;
      *(int*)((byte*)self + 4) = (int)((byte*)self + 8);
    }
    /// <summary>
    /// Rounds the bit count up to whole 32-bit words: 0 bits give 0, 1 gives 1, 32 gives 1 and 33
    /// gives 2.
    /// </summary>
    internal static int GetBitFieldWordCount(BitField* self) {
      int result;
      result = (*(int*)self + 31) >> 5;
      return result;
    }
    /// <summary>
    /// The four header ints are zeroed so Vec3Array_Copy starts from an empty array with no buffer.
    /// IndexArray, the processor list and the overload below use the same header.
    /// </summary>
    internal static Vec3Array* CopyConstructArray(Vec3Array* self, Vec3Array* other) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      Vec3Array_Copy(self, other);
      return self;
    }
    internal static hkvVec2* GetVec2At(Vec2Array* self, int nIndex) {
      return Vec2Array_ElementAt(self, nIndex);
    }
    internal static IndexArray* CopyConstructArray(IndexArray* self, IndexArray* other) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      IndexArray_Copy(self, other);
      return self;
    }
    /// <summary>
    /// The element count sits at offset 4 of these array headers; every Add method reads it as the
    /// next position.
    /// </summary>
    internal static int GetIndexArrayCount(IndexArray* self) {
      int result;
      result = *(int*)((byte*)self + 4);
      return result;
    }
    internal static int* GetIndexAt(IndexArray* self, int nIndex) {
      return IndexArray_ElementAt(self, nIndex);
    }
    /// <summary>
    /// Appends by calling SetAtGrow at the current count and returns that index. For example, with
    /// 5 triangles the new one is stored and reported at position 5.
    /// </summary>
    internal static int AddTriangle(VGTriangleArray* self, VGTriangleList.Triangle* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      VGTriangleArray_SetAtGrow(self, position, newElement);
      return position;
    }
    /// <summary>
    /// Zeroes the same four header ints as the other CopyConstructArray overloads, then hands self
    /// and other to bpi.
    /// </summary>
    internal static je* CopyConstructArray(je* self, je* other) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      bpi(self, other);
      return self;
    }
    internal static int GetMeshListCount(VGMeshList* self) {
      int result;
      result = *(int*)((byte*)self + 4);
      return result;
    }
    /// <summary>
    /// Returns the address of slot nIndex, not the mesh itself. GetMesh dereferences it.
    /// </summary>
    internal static VGMesh** GetMeshAt(VGMeshList* self, int nIndex) {
      return VGMeshList_ElementAt(self, nIndex);
    }
    /// <summary>
    /// Works like AddTriangle: the current count is the new position, SetAtGrow writes there, and
    /// the position is returned.
    /// </summary>
    internal static int AddMesh(VGMeshList* self, VGMesh* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      VGMeshList_SetAtGrow(self, position, newElement);
      return position;
    }
    internal static int AddMaterial(VGMaterialList* self, VGMaterial* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      VGMaterialList_SetAtGrow(self, position, newElement);
      return position;
    }
    internal static int GetGeometryListCount(VGGeometryInfoList* self) {
      return *(int*)((byte*)self + 4);
    }
    internal static VGGeometryInfo** GetGeometryAt(VGGeometryInfoList* self, int nIndex) {
      return VGGeometryInfoList_ElementAt(self, nIndex);
    }
    internal static int AddGeometry(VGGeometryInfoList* self, VGGeometryInfo* newElement) {
      int result;

      result = *(int*)((byte*)self + 4);
      VGGeometryInfoList_SetAtGrow(self, result, newElement);
      return result;
    }
    /// <summary>
    /// Zeroes the same four-int header as CopyConstructArray, leaving an empty list with no buffer.
    /// ConstructBackend relies on this.
    /// </summary>
    internal static VGProcessorList* ConstructProcessorList(VGProcessorList* self) {
      *(int*)self = 0;
      *(int*)((byte*)self + 12) = 0;
      *(int*)((byte*)self + 8) = 0;
      *(int*)((byte*)self + 4) = 0;
      return self;
    }
    internal static int AppendProcessor(VGProcessorList* self, VGProcessor* newElement) {
      int position;

      position = *(int*)((byte*)self + 4);
      VGProcessorList_SetAtGrow(self, position, newElement);
      return position;
    }
    /// <summary>
    /// Grows the entry array when index reaches the capacity at offset 12, then returns the address
    /// of entry index (8 bytes each). For example, capacity 0 and index 0 grows to 16; capacity 16
    /// and index 16 grows to 32. The used count is not changed here; AddMapping keeps it in the
    /// table.
    /// </summary>
    internal static VisionManaged.MaterialMappingEntry_t* GetMappingEntryAt(MaterialMappingEntryArray* self, uint index) {
      if (index >= (uint)*(int*)((byte*)self + 12))
        MaterialMappingEntryArray_Resize(self, GetGrowSize((uint)*(int*)((byte*)self + 12), index + 1u));
      return (VisionManaged.MaterialMappingEntry_t*)(*(int*)self + (int)(index * 8u));
    }
    /// <summary>
    /// Returns the start of the entry buffer without any bounds or growth check. FindMaterial walks
    /// from here using the table's count.
    /// </summary>
    internal static VisionManaged.MaterialMappingEntry_t* GetMappingEntryData(MaterialMappingEntryArray* self) {
      return *(VisionManaged.MaterialMappingEntry_t**)self;
    }
    /// <summary>
    /// Walks over nCount vectors without writing to them, so the elements keep whatever bytes the
    /// buffer already held. The pointer-list variants below behave the same way.
    /// </summary>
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
    /// <summary>
    /// Copies nCount ints forward, one at a time, starting from the first element.
    /// </summary>
    internal static void CopyIntElements(int* pDest, int* pSrc, int nCount) {
      while (nCount != 0) {
        --nCount;
        *pDest++ = *pSrc++;
      }
    }
    /// <summary>
    /// Steps over nCount triangles of 36 bytes each without writing them.
    /// </summary>
    internal static void ConstructTriangleElements(VGTriangleList.Triangle* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        pElements = (VGTriangleList.Triangle*)((byte*)pElements + 36);
      }
    }
    /// <summary>
    /// Steps over nCount control points 44 bytes apart, the size that ConstructControlPoint fills
    /// up to.
    /// </summary>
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
    /// <summary>
    /// Returns a capacity of at least 16 that is doubled until it reaches the required size. For
    /// example, (0, 1) gives 16, (16, 40) goes 32 and then 64, and (20, 21) gives 40. If the
    /// current size is already large enough, it comes back unchanged.
    /// </summary>
    internal static uint GetGrowSize(uint iCurrentSize, uint iRequiredSize) {
      uint result;

      result = iCurrentSize;
      if (iCurrentSize < 0x10)
        result = 16;
      while (result < iRequiredSize)
        result *= 2;
      return result;
    }
    /// <summary>
    /// Destroys each 8-byte entry in place with flags 0, so no single entry is freed. The buffer as
    /// a whole belongs to its array.
    /// </summary>
    internal static void DestructMappingEntryElements(VisionManaged.MaterialMappingEntry_t* pElements, int nCount) {
      while (nCount != 0) {
        --nCount;
        DeleteMappingEntry(pElements, 0u);
        pElements = (VisionManaged.MaterialMappingEntry_t*)((byte*)pElements + 8);
      }
    }
    /// <summary>
    /// Bit 0 of flags asks for the memory itself to be freed after destruction. The pointer is
    /// returned either way.
    /// </summary>
    internal static void* DeleteMappingEntry(VisionManaged.MaterialMappingEntry_t* self, uint flags) {
      DestructMappingEntry(self);
      if ((flags & 1) != 0)
        delete((void*)self);
      return self;
    }
    /// <summary>
    /// Destroys the string and frees its memory only when bit 0 of flags is set, like
    /// DeleteMappingEntry.
    /// </summary>
    internal static void* DeleteString(VString* self, uint flags) {
      VString_Destruct(self);
      if ((flags & 1) != 0)
        delete((void*)self);
      return self;
    }
    internal static void delete(void* pointer, void* place) {}
    /// <summary>
    /// The placement form ignores size and returns the address it was given, so the object is built
    /// in memory that already exists.
    /// </summary>
    internal static void* @new(uint size, void* _Where) {
      return _Where;
    }
    /// <summary>
    /// When the two values are equal, t1 is returned.
    /// </summary>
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
    /// <summary>
    /// A negative iLength passes a limit of 4097 to vstrncpy; otherwise the limit is iLength + 1,
    /// so 10 gives 11. A null source writes only a zero first byte, leaving an empty string.
    /// </summary>
    internal static void CopyPathString(PathString* self, sbyte* pStr, int iLength) {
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
    /// <summary>
    /// Passes -1, so the copy is bounded only by the 4097 limit.
    /// </summary>
    internal static PathString* AssignPathString(PathString* self, sbyte* pStr) {
      CopyPathString(self, pStr, -1);
      return self;
    }
    internal static void InitPathString(PathString* self) {
      *(sbyte*)self = 0;
    }
    /// <summary>
    /// ORs the flag into the int at offset 8, so flags that are already set stay set.
    /// </summary>
    internal static void SetObjectFlag(VTypedObject* self, VObjectFlags_e eFlag) {
      *(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) | (int)eFlag;
    }
    /// <summary>
    /// Goes through the smart pointer at offset 92, so the reference counts of the old and new
    /// objects are adjusted there.
    /// </summary>
    internal static void SetVisibilityObject(VisStaticGeometryInstance_cl* self, VisVisibilityObject_cl* pVisObj) {
      AssignVisibilityObjectPtr((VisVisibilityObjectPtr*)((byte*)self + 92), pVisObj);
    }
    /// <summary>
    /// Does nothing when the pointer is unchanged. Otherwise it stores the new pointer and adds a
    /// reference to it before releasing the old one, so the new object already holds a reference if
    /// that release destroys something. Null is allowed on both sides.
    /// </summary>
    internal static void SetTexturePtr(TextureSmartPtr* self, VTextureObject* pPtr) {
      VTextureObject* previous;

      if (*(VTextureObject**)self != pPtr) {
        previous = *(VTextureObject**)self;
        *(VTextureObject**)self = pPtr;
        if (pPtr != null)
          ManagedResource_AddRef((VManagedResource*)pPtr);
        if (previous != null)
          ManagedResource_Release((VManagedResource*)previous);
      }
    }
    internal static TextureSmartPtr* AssignTexturePtr(TextureSmartPtr* self, VTextureObject* pPtr) {
      SetTexturePtr(self, pPtr);
      return self;
    }
    /// <summary>
    /// Reads the 16-bit value at offset 54 as signed and sign-extends it, so 0xFFFF comes back as
    /// -1. GetSubmeshWord52 does the same at offset 52.
    /// </summary>
    internal static int GetSubmeshWord54(VBaseSubmesh* self) {
      int result;

      result = *(short*)((byte*)self + 54);
      return result;
    }
    internal static void SetGeometryInstanceStatus(VisStaticGeometryInstance_cl* self, bool bStatus) {
      *(bool*)((byte*)self + 144) = bStatus;
    }
    /// <summary>
    /// Tests only bit 0 of the 16-bit field at offset 12; the other bits are ignored.
    /// </summary>
    internal static bool IsGeometryInfoFlagSet(VBaseGeometryInfo* self) {
      bool result;

      if ((*(ushort*)((byte*)self + 12) & 1) != 0)
        result = true;
      else
        result = false;
      return result;
    }
    /// <summary>
    /// The clip distance is the float at offset 32, the same field GetClipDistance reads.
    /// </summary>
    internal static void SetClipDistance(VVisibilityData* self, float fClipDistance) {
      *(float*)((byte*)self + 32) = fClipDistance;
    }
    internal static VisVisibilityObject_cl* GetVisibilityObjectPtr(VisVisibilityObjectPtr* self) {
      VisVisibilityObject_cl* result;
      result = *(VisVisibilityObject_cl**)self;
      return result;
    }
    internal static float GetClipDistance(VVisibilityData* self) {
      float result;
      result = *(float*)((byte*)self + 32);
      return result;
    }
    /// <summary>
    /// The flags are the int at offset 28, returned unsigned so a high bit does not make the value
    /// negative.
    /// </summary>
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
    /// <summary>
    /// Same swap order as SetTexturePtr. The reference is added through the counter part 88 bytes
    /// into the new object, while the old one is released through Object3D_Release on the whole
    /// object, the same call DestructVisibilityObjectPtr makes.
    /// </summary>
    internal static void SetVisibilityObjectPtr(VisVisibilityObjectPtr* self, VisVisibilityObject_cl* pPtr) {
      VisVisibilityObject_cl* previous;

      if (*(VisVisibilityObject_cl**)self != pPtr) {
        previous = *(VisVisibilityObject_cl**)self;
        *(VisVisibilityObject_cl**)self = pPtr;
        if (pPtr != null)
          VRefCounter_AddRef((VRefCounter*)((byte*)pPtr + 88));
        if (previous != null)
          Object3D_Release((VisObject3D_cl*)previous);
      }
    }
    internal static VisVisibilityObjectPtr* AssignVisibilityObjectPtr(VisVisibilityObjectPtr* self, VisVisibilityObject_cl* pPtr) {
      SetVisibilityObjectPtr(self, pPtr);
      return self;
    }
    /// <summary>
    /// Writes x, y and z into the 4-float vector at offset 272 but passes its own fourth float (272
    /// + 12 = 284) back as w, so only the position changes. GetMeshInstancePosition reads the same
    /// address as a 3-vector.
    /// </summary>
    internal static void SetMeshInstancePosition(VisStaticMeshInstance_cl* self, hkvVec3* vPos) {
      SetVec4(
        (hkvVec4*)((byte*)self + 272),
        *(float*)vPos,
        *(float*)((byte*)vPos + 4),
        *(float*)((byte*)vPos + 8),
        *(float*)((byte*)self + 284));
    }
    internal static void SetObjectKey(VisObjectKey_cl* self, sbyte* pszChar) {
      VString_Assign((VString*)self, pszChar);
    }
    internal static void SetMeshInstanceStatus(VisStaticMeshInstance_cl* self, bool bStatus) {
      *(bool*)((byte*)self + 165) = bStatus;
    }
    /// <summary>
    /// Visits each level of detail: the count is at offset 92 and the level array pointer at 96,
    /// with 176 bytes per level. The address 8 bytes into each record goes to cyv along with near,
    /// far and the reference position; for example, level 2 uses array + 360.
    /// </summary>
    internal static void AdjustLods(VisStaticMeshInstance_cl* self, float fNear, float fFar, hkvVec3* pvClipRefPosition) {
      int lod;

      for (lod = 0; lod < *(int*)((byte*)self + 92); ++lod) {
        cyv(
          *(int*)((byte*)self + 96) + lod * 176 + 8,
          fNear,
          fFar, pvClipRefPosition);
      }
    }
    /// <summary>
    /// ORs iMask into the 16-bit field at offset 24. Only the low 16 bits of the mask can take
    /// effect.
    /// </summary>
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
    internal static VisVisibilityObject_cl* GetConstVisibilityObjectPtr(VisVisibilityObjectPtr* self) {
      VisVisibilityObject_cl* result;
      result = *(VisVisibilityObject_cl**)self;
      return result;
    }
    /// <summary>
    /// Reads the visibility object from the smart pointer at offset 92 without changing its
    /// reference count.
    /// </summary>
    internal static VisVisibilityObject_cl* GetVisibilityObject(VisStaticGeometryInstance_cl* self) {
      VisVisibilityObject_cl* result;

      result = GetConstVisibilityObjectPtr((VisVisibilityObjectPtr*)((byte*)self + 92));
      return result;
    }
    /// <summary>
    /// Returns the same level count that AdjustLods loops over.
    /// </summary>
    internal static int GetLodCount(VisStaticMeshInstance_cl* self) {
      int result;
      result = *(int*)((byte*)self + 92);
      return result;
    }
    /// <summary>
    /// Sets all three components to the same value. ConstructControlPoint uses it to zero its
    /// vectors.
    /// </summary>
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
    /// <summary>
    /// Writes the first index from offset 32 and the index count from offset 36. Both out pointers
    /// must be valid.
    /// </summary>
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
    /// <summary>
    /// Fills x, y, z and w from four separate bio() calls, in that order.
    /// </summary>
    internal static hkvVec4* InitRandomVec4(hkvVec4* self) {
      *(float*)self = bio();
      *((float*)self + 1) = bio();
      *((float*)self + 2) = bio();
      *((float*)self + 3) = bio();
      return self;
    }
    /// <summary>
    /// A slot counts as present when its 16-bit value is not -1. ResetVertexDescriptor sets slots
    /// 2, 4 and 6 to -1, so all three checks return 0 after a reset.
    /// </summary>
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
    /// <summary>
    /// Keeps the low 12 bits, so 0x1234 gives 0x234.
    /// </summary>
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
    /// <summary>
    /// After a reset, the short at 0 is 0 and the shorts at 2, 4, 6 and 40 are -1. The 16 shorts
    /// from offset 8 to 38 are -1, byte 42 is -1, byte 43 is 0 and the int at 44 is 0.
    /// </summary>
    internal static void ResetVertexDescriptor(VisMBVertexDescriptor_t* self) {
      *(short*)self = 0;
      *(short*)((byte*)self + 40) = -1;
      *(short*)((byte*)self + 6) = -1;
      *(short*)((byte*)self + 4) = -1;
      *(short*)((byte*)self + 2) = -1;
      // Sixteen 2-byte entries fill offsets 8 to 39, ending where the short at 40 begins.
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
    /// <summary>
    /// The primitive type is a signed byte at offset 88, widened into the enum.
    /// </summary>
    internal static VisMeshBuffer_cl.MB_PrimitiveType_e GetPrimitiveType(VisMeshBuffer_cl* self) {
      VisMeshBuffer_cl.MB_PrimitiveType_e result;
      result = (VisMeshBuffer_cl.MB_PrimitiveType_e)(*(sbyte*)((byte*)self + 88));
      return result;
    }
    internal static VisMeshBuffer_cl* GetMeshBufferFromPtr(MeshBufferSmartPtr* self) {
      VisMeshBuffer_cl* result;
      result = *(VisMeshBuffer_cl**)self;
      return result;
    }
    /// <summary>
    /// Reads the mesh buffer from the smart pointer at offset 76 without changing any reference
    /// count.
    /// </summary>
    internal static VisMeshBuffer_cl* GetMeshBuffer(VBaseMesh* self) {
      VisMeshBuffer_cl* result;
      result = GetMeshBufferFromPtr((MeshBufferSmartPtr*)((byte*)self + 76));
      return result;
    }
    internal static VisStaticMesh_cl* GetStaticMeshFromPtr(VisStaticMeshPtr* self) {
      VisStaticMesh_cl* result;
      result = *(VisStaticMesh_cl**)self;
      return result;
    }
    /// <summary>
    /// Reads the static mesh from the smart pointer at offset 168, again without adding a
    /// reference.
    /// </summary>
    internal static VisStaticMesh_cl* GetStaticMesh(VisStaticMeshInstance_cl* self) {
      VisStaticMesh_cl* result;
      result = GetStaticMeshFromPtr((VisStaticMeshPtr*)((byte*)self + 168));
      return result;
    }
    internal static VTextureObject* GetTextureFromPtr(TextureSmartPtr* self) {
      VTextureObject* result;
      result = *(VTextureObject**)self;
      return result;
    }
    internal static VisSurface_cl* GetSurface(VisStaticGeometryInstance_cl* self) {
      VisSurface_cl* result;
      result = *(VisSurface_cl**)((byte*)self + 76);
      return result;
    }
    /// <summary>
    /// The whole first 4 bytes are zeroed first, so byte 1 stays 0. iTransp is then stored in byte
    /// 0 (low 8 bits) and iFlags in the short at offset 2 (low 16 bits).
    /// </summary>
    internal static VSimpleRenderState_t* ConstructRenderState(VSimpleRenderState_t* self, int iTransp, int iFlags) {
      *(int*)self = 0;
      *(sbyte*)self = (sbyte)iTransp;
      *(short*)((byte*)self + 2) = (short)iFlags;
      return self;
    }
    /// <summary>
    /// Any non-zero byte at offset 160 counts as set.
    /// </summary>
    internal static bool IsEditorFlagSet(VisEditorManager_cl* self) {
      bool result;
      result = *((byte*)self + 160) != 0;
      return result;
    }
    /// <summary>
    /// Returns true whenever the flag at 160 is clear, whatever the mode. With the flag set, it
    /// returns true only when the int at 164 is 2 or 3.
    /// </summary>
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
    /// <summary>
    /// Adds mode 1 to IsEditorMode2Or3. With the flag set, mode 0 or 4 gives false and modes 1 to 3
    /// give true; with the flag clear the result is always true.
    /// </summary>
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
    /// <summary>
    /// Both vectors go through hkvVec3_assertFinite first. The components are then compared with
    /// exact float equality, so there is no tolerance, and -0.0 equals 0.0.
    /// </summary>
    internal static bool Vec3Equals(hkvVec3* self, hkvVec3* rhs) {
      bool result;
      float x, y, z;

      hkvVec3_assertFinite(self);
      hkvVec3_assertFinite(rhs);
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
