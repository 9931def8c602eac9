internal partial class Module1
{
    internal static unsafe VLightGrid_cl* RenderLoopHelper_GetLightGrid(VisRenderLoopHelper_cl* helper)
    {
        // Reads the light grid through the smart pointer stored 4 bytes into the helper; the
        // returned pointer is not add-ref'd here, so the caller does not own a reference.
        return LightGridSmartPtr_GetPointer((LightGridSmartPtr*)((byte*)helper + 4));
    }

    internal static unsafe int ChunkFile_ReadChar(VChunkFile* file, sbyte* cVal)
    {
        // Returns 1 only when ChunkFile_Read reports exactly one byte copied into cVal; a short
        // read at end of file gives 0, and cVal may then hold whatever it held before.
        return ChunkFile_Read(file, (void*)cVal, 1u) == 1u ? 1 : 0;
    }

    internal static unsafe int ChunkFile_ReadBool(VChunkFile* file, bool* bVal)
    {
        // The single raw byte is written straight into the bool storage, so any nonzero byte from
        // the file lands in bVal unchanged.
        return ChunkFile_Read(file, (void*)bVal, 1u) == 1u ? 1 : 0;
    }

    internal static unsafe int ChunkFile_ReadInt(VChunkFile* file, int* iVal)
    {
        // Success needs ChunkFile_ReadDWord to report 4 bytes; any other count, such as 0 at end
        // of data, yields 0.
        return ChunkFile_ReadDWord(file, (void*)iVal) == 4u ? 1 : 0;
    }

    internal static unsafe VCallback* Callback_AddHandler(VCallback* callback, IVisCallbackHandler_cl* pHandler)
    {
        // Returns the callback itself so registrations can be chained on the same object.
        Callback_RegisterCallback(callback, pHandler);
        return callback;
    }

    internal static unsafe VCallback* Callback_RemoveHandler(VCallback* callback, IVisCallbackHandler_cl* pHandler)
    {
        Callback_DeregisterCallback(callback, pHandler);
        return callback;
    }

    internal static unsafe VTextureObject* TextureSmartPtr_Dereference(TextureSmartPtr* ptr)
    {
        // Plain read of the stored pointer with no null check, unlike BaseMesh_GetVertexCount,
        // which tests first.
        return *(VTextureObject**)ptr;
    }

    internal static unsafe void LUT_Destructor(LUT_t* lut)
    {
        // The array pointer lives at a fixed byte offset past the table data and is stored as an
        // int handle.
        int* pData = (int*)((byte*)lut + 67108864);
        if (*pData != 0)
        {
            // The slot is zeroed right after freeing, so a second call finds 0 and frees nothing
            // twice; the same pattern appears in LightSource_ResetBuffer and DensityMap_FreeData.
            DeleteArray(*pData);
            *pData = 0;
        }
    }

    internal static unsafe void* LUT_DeletingDestructor(LUT_t* lut, uint flags)
    {
        // Members are torn down first; the memory itself is freed only when bit 0 of flags is set,
        // so flags 0 leaves the storage for the caller.
        LUT_Destructor(lut);
        if ((flags & 1u) != 0u)
            delete((void*)lut);
        // The pointer is returned in both cases; after a freeing call it must not be dereferenced.
        return (void*)lut;
    }

    internal static int AbsInt(int t)
    {
        // In the default unchecked context int.MinValue negates back to itself, so
        // AbsInt(int.MinValue) stays negative.
        if (t < 0)
            return -t;
        return t;
    }

    internal static unsafe VColorRef* Bitmap_GetDataPtr(VisBitmap_cl* bitmap)
    {
        // Loading is forced before the data pointer is read, so a bitmap that has not been loaded
        // yet does not hand back a stale or empty pointer.
        ManagedResource_EnsureLoaded((VManagedResource*)bitmap);
        return *(VColorRef**)((byte*)bitmap + 80);
    }

    internal static unsafe int Bitmap_GetHeight(VisBitmap_cl* bitmap)
    {
        // Height is stored as a signed 16-bit value and sign-extended; a stored 40000 would come
        // back negative.
        return *(short*)((byte*)bitmap + 74);
    }

    internal static unsafe int Bitmap_GetWidth(VisBitmap_cl* bitmap)
    {
        // Width uses the same 16-bit signed field layout as the height, two bytes earlier.
        return *(short*)((byte*)bitmap + 72);
    }

    internal static unsafe int ManagedResource_IsFlag8Set(VManagedResource* resource)
    {
        return ManagedResource_GetResourceFlag(resource, 8);
    }

    internal static unsafe hkvVec3* Vec3_Negate(hkvVec3* v, hkvVec3* result)
    {
        // All three components are passed as arguments before Vec3_Construct writes, so v and
        // result may be the same vector.
        float* f = (float*)v;
        Vec3_Construct(result, -f[0], -f[1], -f[2]);
        return result;
    }

    internal static unsafe ushort* CollisionMesh_GetIndexPtr(VSimpleCollisionMesh* mesh)
    {
        return *(ushort**)((byte*)mesh + 4);
    }

    internal static unsafe float Vec3_Dot(hkvVec3* v, hkvVec3* rhs)
    {
        // Both operands are checked for validity before the product; the result is x*x' + y*y' +
        // z*z'.
        Vec3_AssertValid(v);
        Vec3_AssertValid(rhs);
        float* l = (float*)v;
        float* r = (float*)rhs;
        return l[0] * r[0] + l[1] * r[1] + l[2] * r[2];
    }

    internal static unsafe void BBox_Translate(hkvAlignedBBox* box, hkvVec3* vTranslation)
    {
        BBox_AssertValid(box);
        // The box stores its min corner at byte 0 and its max corner at byte 12, and both get the
        // same offset, so the size stays unchanged.
        Vec3_AddAssign((hkvVec3*)box, vTranslation);
        Vec3_AddAssign((hkvVec3*)((byte*)box + 12), vTranslation);
    }

    internal static unsafe void TriggerBox_SetEnabled(TriggerBoxEntity_cl* trigger, bool bEnabled)
    {
        *(bool*)((byte*)trigger + 720) = bEnabled;
    }

    internal static unsafe void TriggerBox_SetSphere(TriggerBoxEntity_cl* trigger, hkvVec4* sphere)
    {
        // The xyz of the sphere become its center and w is stored separately as the radius.
        float* s = (float*)sphere;
        Vec3_Set((hkvVec3*)((byte*)trigger + 688), s[0], s[1], s[2]);
        *(float*)((byte*)trigger + 712) = s[3];
    }

    internal static unsafe VColorRef* ColorRef_ConstructUninitialized(VColorRef* color, bool bUninitialized)
    {
        // Nothing is written and bUninitialized is not read; the color memory keeps whatever it
        // held.
        return color;
    }

    internal static unsafe void Mat3_SetIdentity(hkvMat3* matrix)
    {
        float* m = (float*)matrix;
        // Ones go to elements 0, 4 and 8 and zeros to the other six, which is the identity in
        // either row or column order.
        m[0] = 1f;
        m[3] = 0f;
        m[6] = 0f;
        m[1] = 0f;
        m[4] = 1f;
        m[7] = 0f;
        m[2] = 0f;
        m[5] = 0f;
        m[8] = 1f;
    }

    internal static unsafe void Wallmark_SetStatus(VProjectedWallmark* wallmark, int bStatus)
    {
        *(sbyte*)((byte*)wallmark + 189) = (sbyte)(bStatus == 1 ? 1 : 0);
    }

    /// <summary>
    /// Only a real change of mask stores it and sets the byte at 190; passing the current mask
    /// leaves that byte untouched.
    /// </summary>
    internal static unsafe void Wallmark_SetRenderMask(VProjectedWallmark* wallmark, int iMask)
    {
        int* pMask = (int*)((byte*)wallmark + 236);
        if (*pMask != iMask)
        {
            *pMask = iMask;
            *(sbyte*)((byte*)wallmark + 190) = 1;
        }
    }

    /// <summary>
    /// The unsigned mask is stored bit for bit as an int, so 0xFFFFFFFF is kept as -1.
    /// </summary>
    internal static unsafe void Wallmark_SetVisibleBitmask(VProjectedWallmark* wallmark, uint iMask)
    {
        *(int*)((byte*)wallmark + 204) = (int)iMask;
    }

    /// <summary>
    /// Unlike Wallmark_SetRenderMask, this setter always sets the byte at 190, even when the mask
    /// is unchanged.
    /// </summary>
    internal static unsafe void Wallmark_SetTraceBitmask(VProjectedWallmark* wallmark, uint iMask)
    {
        *(int*)((byte*)wallmark + 208) = (int)iMask;
        *(sbyte*)((byte*)wallmark + 190) = 1;
    }

    internal static unsafe void Wallmark_SetFarClipDistance(VProjectedWallmark* wallmark, float fDistance)
    {
        *(float*)((byte*)wallmark + 240) = fDistance;
    }

    internal static unsafe void Wallmark_SetTransparency(VProjectedWallmark* wallmark, VIS_TransparencyType eTransp)
    {
        *(int*)((byte*)wallmark + 192) = (int)eTransp;
    }

    internal static unsafe float Wallmark_GetRadius(VProjectedWallmark* wallmark)
    {
        return *(float*)((byte*)wallmark + 140);
    }

    internal static unsafe hkvVec3* Wallmark_GetOrigin(VProjectedWallmark* wallmark)
    {
        // Returns a pointer into the wallmark, not a copy, so writes through it change the stored
        // origin; the direction and right getters below behave the same way.
        return (hkvVec3*)((byte*)wallmark + 80);
    }

    internal static unsafe hkvVec3* Wallmark_GetDirection(VProjectedWallmark* wallmark)
    {
        return (hkvVec3*)((byte*)wallmark + 104);
    }

    internal static unsafe hkvVec3* Wallmark_GetRight(VProjectedWallmark* wallmark)
    {
        return (hkvVec3*)((byte*)wallmark + 116);
    }

    internal static unsafe float Mirror_GetSizeX(VisMirror_cl* mirror)
    {
        return *(float*)((byte*)mirror + 368);
    }

    internal static unsafe float Mirror_GetSizeY(VisMirror_cl* mirror)
    {
        return *(float*)((byte*)mirror + 372);
    }

    internal static unsafe void Mirror_SetDirectionVector(VisMirror_cl* mirror, float x, float y, float z)
    {
        // The direction is written first and Mirror_OnDirectionChanged is called after, so the
        // change handler sees the new vector; the other mirror setters here only write their
        // fields.
        Vec3_Set((hkvVec3*)((byte*)mirror + 880), x, y, z);
        Mirror_OnDirectionChanged(mirror);
    }

    internal static unsafe void Mirror_SetFovScale(VisMirror_cl* mirror, float fFovScale)
    {
        *(float*)((byte*)mirror + 892) = fFovScale;
    }

    internal static unsafe void Mirror_SetReflectionShaderMode(VisMirror_cl* mirror, VisMirror_cl.VReflectionShaderSets_e mode)
    {
        *(int*)((byte*)mirror + 360) = (int)mode;
    }

    internal static unsafe void Mirror_SetClipPlaneOffset(VisMirror_cl* mirror, float fOffset)
    {
        *(float*)((byte*)mirror + 404) = fOffset;
    }

    internal static unsafe void Mirror_SetFarClipDistance(VisMirror_cl* mirror, float fDist)
    {
        *(float*)((byte*)mirror + 388) = fDist;
    }

    internal static unsafe void Mirror_AddVisibilityObject(VisMirror_cl* mirror, VisVisibilityObject_cl* pVisObj, bool bRemoveDefault)
    {
        // AddUnique keeps a visibility object from being listed twice; the default object is
        // removed only after the new one is in the list.
        VisibilityObjectArray_AddUnique((VisibilityObjectArray*)((byte*)mirror + 540), pVisObj);
        if (bRemoveDefault)
            Mirror_RemoveDefaultVisibilityObject(mirror);
    }

    internal static unsafe void Mirror_RemoveVisibilityObject(VisMirror_cl* mirror, VisVisibilityObject_cl* pVisObj)
    {
        VisibilityObjectArray* list = (VisibilityObjectArray*)((byte*)mirror + 540);
        // The Contains check is needed because VisibilityObjectArray_Remove passes IndexOf
        // straight to RemoveAt, which would get -1 for a missing element.
        if (VisibilityObjectArray_Contains(list, pVisObj))
            VisibilityObjectArray_Remove(list, pVisObj);
    }

    internal static unsafe void Mirror_SetStatus(VisMirror_cl* mirror, bool bStatus)
    {
        *(bool*)((byte*)mirror + 896) = bStatus;
    }

    internal static unsafe void VisibilityObjectArray_Remove(VisibilityObjectArray* list, VisVisibilityObject_cl* pElement)
    {
        VisibilityObjectArray_RemoveAt(list, VisibilityObjectArray_IndexOf(list, pElement));
    }

    internal static unsafe bool VisibilityObjectArray_Contains(VisibilityObjectArray* list, VisVisibilityObject_cl* pElement)
    {
        return VisibilityObjectArray_IndexOf(list, pElement) >= 0;
    }

    internal static unsafe void VisibilityObjectArray_RemoveAt(VisibilityObjectArray* list, int iIndex)
    {
        // The object's reference is released before its slot is removed; the int at byte 8 of the
        // list is passed along with the list to PointerArray_RemoveAt.
        Object3D_Release((VisObject3D_cl*)VisibilityObjectArray_GetAt(list, iIndex));
        PointerArray_RemoveAt(*(int*)((byte*)list + 8), (int*)list, iIndex);
    }

    internal static unsafe int Renderer_GetEntryCount(VisRenderer_cl* renderer)
    {
        // The entry list sits at byte 52 of the renderer, and its count is the first int of that
        // list.
        return RendererEntryList_GetCount((RendererEntryList*)((byte*)renderer + 52));
    }

    internal static unsafe int RendererEntryList_GetCount(RendererEntryList* list)
    {
        return *(int*)list;
    }

    internal static unsafe uint CompiledTechnique_GetShaderCount(VCompiledTechnique* technique)
    {
        return (uint)CompiledShaderPassArray_GetLength((CompiledShaderPassArray*)((byte*)technique + 20));
    }

    internal static unsafe TextureSmartPtr* TextureSmartPtr_CopyConstruct(TextureSmartPtr* ptr, TextureSmartPtr* other)
    {
        *(VTextureObject**)ptr = null;
        // The stored pointer is cleared first so Set starts from an empty slot rather than
        // uninitialized memory; the pointer is then copied from other.
        TextureSmartPtr_Set(ptr, TextureSmartPtr_GetPointer(other));
        return ptr;
    }

    internal static unsafe VTextureObject* TextureSmartPtr_GetPointer(TextureSmartPtr* ptr)
    {
        return *(VTextureObject**)ptr;
    }

    internal static unsafe VObjectComponentCollection* TypedEngineObject_GetComponents(VisTypedEngineObject_cl* engineObject)
    {
        return (VObjectComponentCollection*)((byte*)engineObject + 24);
    }

    internal static unsafe int ComponentCollection_GetCount(VObjectComponentCollection* collection)
    {
        return *(int*)((byte*)collection + 8);
    }

    internal static unsafe IVObjectComponent** ComponentPtrArray_GetData(ComponentPtrArray* array)
    {
        return *(IVObjectComponent***)array;
    }

    internal static unsafe IVObjectComponent** ComponentCollection_GetComponents(VObjectComponentCollection* collection)
    {
        // With two or more components the pointers live in a separate array at byte 12; with zero
        // or one they sit in inline storage at byte 24. For example a count of 1 returns the
        // inline slot.
        if (*(int*)((byte*)collection + 8) > 1)
            return ComponentPtrArray_GetData((ComponentPtrArray*)((byte*)collection + 12));
        return (IVObjectComponent**)((byte*)collection + 24);
    }

    internal static unsafe bool BBox_ContainsPoint(hkvAlignedBBox* box, hkvVec3* v)
    {
        BBox_AssertValid(box);
        float* b = (float*)box;
        float* p = (float*)v;
        // Both bounds are inclusive: a point on a face counts as inside, so (1, 0.5, 0) lies in
        // the box (0,0,0)-(1,1,1).
        return p[0] >= b[0] && p[1] >= b[1] && p[2] >= b[2] && p[0] <= b[3] && p[1] <= b[4] && p[2] <= b[5];
    }

    internal static unsafe bool BBox_Overlaps(hkvAlignedBBox* box, hkvAlignedBBox* rhs)
    {
        BBox_AssertValid(box);
        float* b = (float*)box;
        float* r = (float*)rhs;
        // Each test checks one axis for a gap between the boxes; only a strict gap returns false,
        // so boxes that merely touch count as overlapping.
        if (b[0] > r[3])
            return false;
        if (b[1] > r[4])
            return false;
        if (b[2] > r[5])
            return false;
        if (b[3] < r[0])
            return false;
        if (b[4] < r[1])
            return false;
        if (b[5] < r[2])
            return false;
        return true;
    }

    internal static unsafe void LightSource_SetMultiplier(VisLightSource_cl* light, float fMultiplier)
    {
        *(float*)((byte*)light + 336) = fMultiplier;
    }

    internal static unsafe void LightAnimColor_SetStatus(VisLightSrc_AnimColor_cl* animColor, bool bStatus)
    {
        *(bool*)((byte*)animColor + 115) = bStatus;
    }

    internal static unsafe VisLightSrc_AnimColor_cl* LightSource_GetColorAnimation(VisLightSource_cl* light)
    {
        return *(VisLightSrc_AnimColor_cl**)((byte*)light + 352);
    }

    internal static unsafe bool VString_NotEquals(VString* str, sbyte* other)
    {
        return !VString_Equals(str, other);
    }

    internal static unsafe void LightSource_SetStatus(VisLightSource_cl* light, bool bStatus)
    {
        *(bool*)((byte*)light + 296) = bStatus;
    }

    internal static unsafe void LightSource_SetVisibleBitmask(VisLightSource_cl* light, uint iMask)
    {
        *(int*)((byte*)light + 292) = (int)iMask;
    }

    internal static unsafe void TriggerComponentArray_SetDefaultValue(TriggerComponentArray* array, IVisTriggerBaseComponent_cl** defaultElementValue)
    {
        *(IVisTriggerBaseComponent_cl**)((byte*)array + 4) = *defaultElementValue;
    }

    internal static unsafe uint TriggerComponentArray_GetSize(TriggerComponentArray* array)
    {
        return (uint)(*(int*)((byte*)array + 8));
    }

    internal static unsafe IVisTriggerBaseComponent_cl** TriggerComponentArray_GetData(TriggerComponentArray* array)
    {
        return *(IVisTriggerBaseComponent_cl***)array;
    }

    internal static uint TriggerComponentArray_GetGrownSize(uint iCurrentSize, uint iRequiredSize)
    {
        return (uint)ComputeGrownSize((int)iCurrentSize, (int)iRequiredSize);
    }

    internal static unsafe IVisTriggerBaseComponent_cl** TriggerComponentArray_ElementAt(TriggerComponentArray* array, uint index)
    {
        uint size = (uint)(*(int*)((byte*)array + 8));
        if (index >= size)
            TriggerComponentArray_Resize(array, TriggerComponentArray_GetGrownSize(size, index + 1u));
        // Returns the slot address inside the data block; when index is at or past the size, the
        // array is resized first, e.g. size 0 and index 3 asks ComputeGrownSize for room for 4.
        return *(IVisTriggerBaseComponent_cl***)array + index;
    }

    internal static unsafe void Component_MessageFunction(IVObjectComponent* component, int iID, int iParamA, int iParamB)
    {
    }

    internal static unsafe void ComponentPtrArray_Destroy(ComponentPtrArray* array)
    {
        IVObjectComponent*** pData = (IVObjectComponent***)array;
        // Freed only when allocated, but the pointer is set to null in every case.
        if (*pData != null)
            VBaseDealloc((void*)*pData);
        *pData = null;
    }

    internal static unsafe uint ColorRef_GetBGRA(VColorRef* color)
    {
        byte* c = (byte*)color;
        // Byte 2 goes to the low byte, byte 1 next, byte 0 to bits 16 to 23 and byte 3 to the top;
        // bytes 10 20 30 40 (hex) give 0x40102030.
        return c[2] + ((uint)c[1] << 8) + ((uint)c[0] << 16) + ((uint)c[3] << 24);
    }

    internal static unsafe void LightSource_ResetBuffer(VisLightSource_cl* light)
    {
        *(int*)((byte*)light + 288) = 0;
        // The int at 288 is reset to 0 before the buffer at 284 is freed, and the buffer slot is
        // zeroed afterwards.
        int* pData = (int*)((byte*)light + 284);
        if (*pData != 0)
        {
            DeleteArray(*pData);
            *pData = 0;
        }
    }

    internal static unsafe void LightSource_SetSpecular(VisLightSource_cl* light, bool bSpecular)
    {
        *(bool*)((byte*)light + 368) = bSpecular;
    }

    internal static unsafe void VisibilityData_SetFarClipDistance(VVisibilityData* visData, float fClipDistance)
    {
        *(float*)((byte*)visData + 40) = fClipDistance;
    }

    internal static unsafe void DensityMap_FreeData(VPlacementDensityMap* densityMap)
    {
        int* pData = (int*)((byte*)densityMap + 8);
        if (*pData != 0)
        {
            DeleteArray(*pData);
            *pData = 0;
        }
    }

    internal static unsafe void DestroyMaterialInfo(VisStaticGeometryInstanceCollection_cl* geometry)
    {
        // The count is read again on each pass; entries without a surface are skipped.
        for (int i = 0; i < (int)RenderCollection_GetNumEntries((VisRenderCollection_cl*)geometry); i++)
        {
            VisStaticGeometryInstance_cl* instance = GeometryCollection_GetEntry(geometry, (uint)i);
            VisSurface_cl* surface = GeometryInstance_GetSurface(instance);
            if (surface == null)
                continue;

            // Each surface carries a user-data object 4 bytes in, which holds the placement
            // material info.
            VUserDataObj* userData = (VUserDataObj*)((byte*)surface + 4);
            if (UserDataObj_GetUserData(userData) != null)
            {
                VPlacementMaterialInfo* info = (VPlacementMaterialInfo*)UserDataObj_GetUserData(userData);
                // Flags 1 both runs the destructor and frees the info.
                if (info != null)
                    PlacementMaterialInfo_DeletingDestructor(info, 1u);
                // The slot is cleared after deletion so Helper_IsConsistentSetting and later
                // passes never read a freed info.
                UserDataObj_SetUserData(userData, null);
            }
        }
    }

    internal static unsafe void* PlacementMaterialInfo_DeletingDestructor(VPlacementMaterialInfo* info, uint flags)
    {
        PlacementMaterialInfo_Destructor(info);
        if ((flags & 1u) != 0u)
            delete((void*)info);
        return (void*)info;
    }

    internal static unsafe void PlacementMaterialInfo_Destructor(VPlacementMaterialInfo* info)
    {
        // The only member torn down is the bitmap smart pointer at byte 16, which drops its
        // reference.
        BitmapSmartPtr_Destruct((BitmapSmartPtr*)((byte*)info + 16));
    }

    internal static unsafe bool Helper_IsConsistentSetting(VisStaticGeometryInstanceCollection_cl* traceGeometry, float* fDensityOrBorder, bool* bIsInclude)
    {
        // bFirst stays true until a surface with material info is found, and it also decides the
        // return value when none is found.
        bool bFirst = true;
        for (int i = 0; (uint)i < RenderCollection_GetNumEntries((VisRenderCollection_cl*)traceGeometry); i++)
        {
            VisSurface_cl* surface = GeometryInstance_GetSurface(GeometryCollection_GetEntry(traceGeometry, (uint)i));
            // Surfaces without material info take no part in the check.
            if (surface == null || UserDataObj_GetUserData((VUserDataObj*)((byte*)surface + 4)) == null)
                continue;

            VPlacementMaterialInfo* info = (VPlacementMaterialInfo*)UserDataObj_GetUserData((VUserDataObj*)((byte*)surface + 4));
            if (bFirst)
            {
                // The first info found sets the reference values: its first byte as the include
                // flag and the float at byte 8 as density or border.
                bFirst = false;
                *(byte*)bIsInclude = *(byte*)info;
                *fDensityOrBorder = *(float*)((byte*)info + 8);
            }
            else if (*(byte*)bIsInclude != *(byte*)info || *fDensityOrBorder != *(float*)((byte*)info + 8))
            {
                // Any later info whose flag or float differs ends the scan; with densities 0.5,
                // 0.5 and 0.7 it stops at the third, and the outputs keep the first values.
                return false;
            }
        }
        // With no material info at all the result is false and both outputs are left as they were.
        return !bFirst;
    }

    internal static unsafe VBBoxOctreeNodeElemDesc* OctreeNodeElemDesc_Construct(VBBoxOctreeNodeElemDesc* desc)
    {
        BBox_Construct((hkvAlignedBBox*)((byte*)desc + 4));
        return desc;
    }

    internal static unsafe BitmapSmartPtr* BitmapSmartPtr_Construct(BitmapSmartPtr* ptr)
    {
        *(VisBitmap_cl**)ptr = null;
        return ptr;
    }

    internal static unsafe void BitmapSmartPtr_Destruct(BitmapSmartPtr* ptr)
    {
        VisBitmap_cl* bitmap = *(VisBitmap_cl**)ptr;
        // The reference is released but the pointer is not cleared.
        if (bitmap != null)
            ManagedResource_Release((VManagedResource*)bitmap);
    }

    internal static unsafe BitmapSmartPtr* BitmapSmartPtr_Assign(BitmapSmartPtr* ptr, VisBitmap_cl* pPtr)
    {
        BitmapSmartPtr_Set(ptr, pPtr);
        return ptr;
    }

    internal static unsafe VisBitmap_cl* BitmapSmartPtr_GetPointer(BitmapSmartPtr* ptr)
    {
        return *(VisBitmap_cl**)ptr;
    }

    internal static unsafe VisBitmap_cl* BitmapSmartPtr_Dereference(BitmapSmartPtr* ptr)
    {
        return *(VisBitmap_cl**)ptr;
    }

    internal static unsafe uint CounterValue_Get(CounterValue* value)
    {
        return (uint)(*(int*)value);
    }

    internal static unsafe void BitmapSmartPtr_Set(BitmapSmartPtr* ptr, VisBitmap_cl* pPtr)
    {
        VisBitmap_cl** pStored = (VisBitmap_cl**)ptr;
        // The unchanged-pointer case returns early and skips a needless AddRef/Release pair.
        if (*pStored == pPtr)
            return;

        VisBitmap_cl* oldBitmap = *pStored;
        *pStored = pPtr;
        // The new pointer is stored and add-ref'd before the old one is released.
        if (pPtr != null)
            ManagedResource_AddRef((VManagedResource*)pPtr);
        if (oldBitmap != null)
            ManagedResource_Release((VManagedResource*)oldBitmap);
    }

    internal static unsafe GroupInstanceArray* GroupInstanceArray_Construct(GroupInstanceArray* array, uint initSize)
    {
        // The default element at byte 4 is built first; resizing later fills new slots from it.
        GroupInstance_Construct((VGroupInstance*)((byte*)array + 4));
        VGroupInstance** pData = (VGroupInstance**)array;
        int* pSize = (int*)((byte*)array + 88);
        *pSize = (int)initSize;
        if ((uint)*pSize > 0u)
        {
            *pData = (VGroupInstance*)VBaseAlloc((uint)(*pSize * 84));
            GroupInstance_ConstructRange(*pData, (int)initSize);
        }
        else
        {
            *pData = null;
        }
        return array;
    }

    internal static unsafe void GroupInstanceArray_Destroy(GroupInstanceArray* array)
    {
        VGroupInstance** pData = (VGroupInstance**)array;
        if (*pData != null)
        {
            // Elements are destructed over the stored count before the block is freed.
            GroupInstance_DestructRange(*pData, *(int*)((byte*)array + 88));
            VBaseDealloc((void*)*pData);
        }
        *pData = null;
    }

    internal static unsafe VGroupInstance* GroupInstanceArray_ElementAt(GroupInstanceArray* array, uint index)
    {
        uint size = (uint)(*(int*)((byte*)array + 88));
        if (index >= size)
            GroupInstanceArray_Resize(array, GroupInstanceArray_GetGrownSize(size, index + 1u));
        return (VGroupInstance*)((byte*)*(VGroupInstance**)array + index * 84u);
    }

    internal static unsafe VGroupInstance* GroupInstanceArray_GetData(GroupInstanceArray* array)
    {
        return *(VGroupInstance**)array;
    }

    internal static unsafe void GroupInstanceArray_Resize(GroupInstanceArray* array, uint newSize)
    {
        VGroupInstance** pData = (VGroupInstance**)array;
        int* pSize = (int*)((byte*)array + 88);
        // A request for the current size does nothing, so no reallocation and no element copying
        // happen.
        if ((int)newSize == *pSize)
            return;

        // Only min(old, new) elements carry over; growing 3 to 8 copies 3, and slots 3 to 7 keep
        // the default.
        int copyCount = newSize > (uint)*pSize ? *pSize : (int)newSize;
        VGroupInstance* oldData = *pData;
        if (newSize > 0u)
        {
            *pData = (VGroupInstance*)VBaseAlloc(newSize * 84u);
            GroupInstance_ConstructRange(*pData, (int)newSize);
        }
        else
        {
            *pData = null;
        }

        int oldSize = *pSize;
        *pSize = (int)newSize;
        // Every new slot gets the default before the copy, so the copied elements then overwrite
        // the defaults in the leading slots.
        GroupInstanceArray_FillWithDefault(array, (VGroupInstance*)((byte*)array + 4));

        // The copy is skipped when the new size is 0 or there was no old block.
        if ((uint)*pSize > 0u && oldData != null)
        {
            for (int i = 0; i < copyCount; i++)
                GroupInstance_Assign((VGroupInstance*)((byte*)*pData + i * 84), (VGroupInstance*)((byte*)oldData + i * 84));
        }

        if (oldData != null)
        {
            // The old block is destructed over its old size and freed only after its elements have
            // been copied.
            GroupInstance_DestructRange(oldData, oldSize);
            VBaseDealloc((void*)oldData);
        }
    }

    internal static uint GroupInstanceArray_GetGrownSize(uint iCurrentSize, uint iRequiredSize)
    {
        // Growth starts at a floor of 16 and doubles until it fits; current 5 with required 40
        // goes 16, 32, 64, so the result is 64.
        if (iCurrentSize < 16u)
            iCurrentSize = 16u;
        while (iCurrentSize < iRequiredSize)
            iCurrentSize = iCurrentSize * 2u;
        return iCurrentSize;
    }

    internal static unsafe void GroupInstance_DestructRange(VGroupInstance* pElements, int nCount)
    {
        while (nCount-- != 0)
            pElements = (VGroupInstance*)((byte*)pElements + 84);
    }

    internal static unsafe uint GeometryInstancePtrArray_GetSize(GeometryInstancePtrArray* array)
    {
        return (uint)(*(int*)((byte*)array + 8));
    }

    internal static unsafe VisStaticGeometryInstance_cl** GeometryInstancePtrArray_GetData(GeometryInstancePtrArray* array)
    {
        return *(VisStaticGeometryInstance_cl***)array;
    }

    internal static unsafe void GroupInstanceArray_FillWithDefault(GroupInstanceArray* array, VGroupInstance* defaultElementValue)
    {
        VGroupInstance* data = *(VGroupInstance**)array;
        for (uint i = 0u; i < (uint)(*(int*)((byte*)array + 88)); i++)
            GroupInstance_Assign((VGroupInstance*)((byte*)data + i * 84u), defaultElementValue);
        GroupInstance_Assign((VGroupInstance*)((byte*)array + 4), defaultElementValue);
    }

    internal static unsafe hkvMat3* Mat3_Multiply(hkvMat3* matrix, hkvMat3* result, hkvMat3* rhs)
    {
        // rhs is passed as the first operand and matrix as the third, and the product goes into
        // result, which is returned.
        Mat3_MultiplyImpl(rhs, result, matrix);
        return result;
    }

    internal static unsafe float Vec4_Dot(hkvVec4* v, hkvVec4* rhs)
    {
        Vec4_AssertValid(v);
        Vec4_AssertValid(rhs);
        float* l = (float*)v;
        float* r = (float*)rhs;
        // Four-component dot product, e.g. (1,2,3,4)·(1,1,1,1) gives 10.
        return l[0] * r[0] + l[1] * r[1] + l[2] * r[2] + l[3] * r[3];
    }

    internal static unsafe float Vec2_GetLengthSquared(hkvVec2* v)
    {
        Vec2_AssertValid(v);
        float* f = (float*)v;
        return f[0] * f[0] + f[1] * f[1];
    }

    internal static unsafe float Vec2_GetLength(hkvVec2* v)
    {
        // Square root of x*x + y*y; (3, 4) gives 25, then 5.
        return SquareRoot(Vec2_GetLengthSquared(v));
    }

    internal static unsafe void GeometryCollection_AppendEntry(VisStaticGeometryInstanceCollection_cl* collection, VisStaticGeometryInstance_cl* pMeshInstance)
    {
        RenderCollection_AppendEntry((VisRenderCollection_cl*)collection, (void*)pMeshInstance);
    }

    internal static unsafe void PList_Reset(VPList* list)
    {
        *(int*)((byte*)list + 16) = 0;
    }

    internal static unsafe void UserDataObj_SetUserData(VUserDataObj* userData, void* pData)
    {
        *(void**)((byte*)userData + 4) = pData;
    }

    internal static unsafe void* UserDataObj_GetUserData(VUserDataObj* userData)
    {
        return *(void**)((byte*)userData + 4);
    }

    internal static unsafe VisStaticGeometryInstance_cl* GeometryCollection_GetEntry(VisStaticGeometryInstanceCollection_cl* collection, uint iIndex)
    {
        return (VisStaticGeometryInstance_cl*)RenderCollection_GetDataEntry((VisRenderCollection_cl*)collection, iIndex);
    }

    internal static unsafe sbyte* ManagedResource_GetFilename(VManagedResource* resource)
    {
        return *(sbyte**)((byte*)resource + 60);
    }

    internal static unsafe sbyte* HashString_AsChar(VHashString* str)
    {
        return VString_AsChar((VString*)str);
    }

    internal static unsafe sbyte* Surface_GetName(VisSurface_cl* surface)
    {
        return HashString_AsChar((VHashString*)((byte*)surface + 72));
    }

    internal static unsafe int SurfaceTextures_GetIndex(VisSurfaceTextures_cl* textures)
    {
        return *(short*)((byte*)textures + 52);
    }

    internal static unsafe VTextureObject* SurfaceTextures_GetBaseTexture(VisSurfaceTextures_cl* textures)
    {
        // Reads the base texture from the smart pointer at byte 20 without adding a reference.
        return TextureSmartPtr_GetRawPointer((TextureSmartPtr*)((byte*)textures + 20));
    }

    internal static unsafe void EntityCreationTemplate_SetKeyValue(VisionManaged.EntityCreationTemplate_cl* creationTemplate, sbyte* szKey, sbyte* szValue)
    {
        // The key-value dictionary sits at byte 64 of the creation template.
        StrDictionary_SetAt((VStrDictionary*)((byte*)creationTemplate + 64), szKey, szValue);
    }

    internal static unsafe VStrDictionary* StrDictionary_Construct(VStrDictionary* dictionary)
    {
        StringMap_Construct((StringMap*)dictionary);
        return dictionary;
    }

    internal static unsafe void StrDictionary_Destruct(VStrDictionary* dictionary)
    {
        StringMap_Destruct((StringMap*)dictionary);
    }

    internal static unsafe void* ShapeLinkConfig_DeletingDestructor(VShapeLinkConfig* config, uint flags)
    {
        ShapeLinkConfig_Destructor(config);
        if ((flags & 1u) != 0u)
            delete((void*)config);
        return (void*)config;
    }

    internal static unsafe VisTraceLineQuery_t* TraceLineQuery_Construct(VisTraceLineQuery_t* query)
    {
        // Both vectors and the trace info are built in place at their byte offsets: 0, 12 and 32.
        Vec3_Construct((hkvVec3*)query);
        Vec3_Construct((hkvVec3*)((byte*)query + 12));
        TraceLineInfo_Construct((VisTraceLineInfo_t*)((byte*)query + 32));
        return query;
    }

    internal static unsafe void ShapeLink_Destructor(VShapeLink* link)
    {
        VString_Destruct((VString*)((byte*)link + 8));
    }

    internal static unsafe StringMap* StringMap_Construct(StringMap* map)
    {
        MapBase_Construct((MapBase*)map);
        return map;
    }

    internal static unsafe uint ModuleChildArray_GetSize(ModuleChildArray* array)
    {
        return (uint)(*(int*)((byte*)array + 8));
    }

    internal static unsafe int ModuleSystemParent_GetChildCount(VisModuleSystemParent_cl* parent)
    {
        return (int)ModuleChildArray_GetSize((ModuleChildArray*)((byte*)parent + 4));
    }

    internal static unsafe hkvVec4* Mat4_TransformVec4(hkvMat4* matrix, hkvVec4* result, hkvVec4* v)
    {
        Mat4_AssertValid(matrix);
        float* m = (float*)matrix;
        float* p = (float*)v;
        // Elements 0 to 3 form the first column; each output component combines one row with all
        // four inputs. All four go into locals before Vec4_Set writes, so result may be the same
        // vector as v.
        float x = m[0] * p[0] + m[4] * p[1] + m[8] * p[2] + m[12] * p[3];
        float y = m[1] * p[0] + m[5] * p[1] + m[9] * p[2] + m[13] * p[3];
        float z = m[2] * p[0] + m[6] * p[1] + m[10] * p[2] + m[14] * p[3];
        float w = m[3] * p[0] + m[7] * p[1] + m[11] * p[2] + m[15] * p[3];
        Vec4_Set(result, x, y, z, w);
        return result;
    }

    internal static unsafe VisMeshBuffer_cl* MeshBufferSmartPtr_Dereference(MeshBufferSmartPtr* ptr)
    {
        return *(VisMeshBuffer_cl**)ptr;
    }

    internal static unsafe int BaseMesh_GetVertexCount(VBaseMesh* mesh)
    {
        MeshBufferSmartPtr* buffer = (MeshBufferSmartPtr*)((byte*)mesh + 76);
        // A mesh without a mesh buffer reports 0 vertices instead of dereferencing null.
        if (MeshBufferSmartPtr_GetPointer(buffer) != null)
            return MeshBuffer_GetVertexCount(MeshBufferSmartPtr_Dereference(buffer));
        return 0;
    }

    internal static unsafe void BaseEntity_SetFarClipDistance(VisBaseEntity_cl* entity, float fClipDistance)
    {
        VVisibilityData* visData = (VVisibilityData*)((byte*)entity + 280);
        VisibilityData_SetClipDistance(visData, fClipDistance);
        int clipMode;
        // Clip mode 64 is chosen when either float at 320 or at 312 is above zero; with 0 and 50
        // the mode is 64. Both zero, negative or NaN give 0.
        if (!(*(float*)((byte*)entity + 320) > 0f) && !(*(float*)((byte*)entity + 312) > 0f))
            clipMode = 0;
        else
            clipMode = 64;
        VisibilityData_SetClipMode(visData, clipMode);
    }

    internal static unsafe sbyte* Component_GetName(IVObjectComponent* component)
    {
        // The name comes from the component's int id at byte 88, not from a stored string.
        return ComponentIdToString(*(int*)((byte*)component + 88));
    }

    internal static unsafe int ShapeLinkConfig_GetLinkCount(VShapeLinkConfig* config)
    {
        return *(int*)config;
    }

    internal static unsafe sbyte* HashString_GetSafeString(VHashString* str)
    {
        return VString_GetSafeStr((VString*)str);
    }

    internal static unsafe int Skeleton_GetBoneCount(VisSkeleton_cl* skeleton)
    {
        return *(int*)((byte*)skeleton + 28);
    }

    internal static unsafe VisSkeleton_cl* SkeletonSmartPtr_GetPointer(SkeletonSmartPtr* ptr)
    {
        return *(VisSkeleton_cl**)ptr;
    }

    internal static unsafe VisSkeleton_cl* DynamicMesh_GetSkeleton(VDynamicMesh* mesh)
    {
        // The skeleton comes from the smart pointer at byte 220 and may be null if the mesh has
        // none.
        return SkeletonSmartPtr_GetPointer((SkeletonSmartPtr*)((byte*)mesh + 220));
    }

    internal static unsafe sbyte* AnimSequence_GetName(VisAnimSequence_cl* sequence)
    {
        return VString_AsChar((VString*)((byte*)sequence + 24));
    }

    internal static unsafe VisModelAnimType_e AnimSequence_GetType(VisAnimSequence_cl* sequence)
    {
        return (VisModelAnimType_e)(*(int*)((byte*)sequence + 16));
    }

    internal static unsafe int AnimSequenceSet_GetSequenceCount(VisAnimSequenceSet_cl* sequenceSet)
    {
        return *(int*)((byte*)sequenceSet + 72);
    }

    internal static unsafe VisAnimSequenceSet_cl* AnimSequenceSetCollection_GetAt(VisAnimSequenceSetCollection_cl* collection, int i)
    {
        return AnimSequenceSetArray_GetAt((AnimSequenceSetArray*)collection, i);
    }

    internal static unsafe int AnimSequenceSetArray_GetCount(AnimSequenceSetArray* array)
    {
        return *(int*)array;
    }

    internal static unsafe VisAnimSequenceSetCollection_cl* DynamicMesh_GetSequenceSetCollection(VDynamicMesh* mesh)
    {
        // The collection is embedded in the mesh at byte 224, so the pointer stays valid only
        // while the mesh does.
        return (VisAnimSequenceSetCollection_cl*)((byte*)mesh + 224);
    }
}
