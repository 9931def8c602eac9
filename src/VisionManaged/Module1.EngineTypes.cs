/*
 * Gives managed code access to unmanaged engine objects by reading and writing their fields at
 * fixed byte offsets through raw pointers. It also reimplements small pieces of engine logic:
 * reference-counted smart pointers, packed colors, vectors, 3x3 matrices and axis-aligned boxes.
 * The higher-level helpers are built from the lower ones. Box and matrix routines call the vector
 * set, min and max routines, and the smart-pointer Construct, Assign and Destruct methods call
 * VManagedResource_AddRef and VManagedResource_Release. Each method expects a pointer to a live
 * object of the stated type, because fields are reached by byte offset alone. Memory from the
 * allocation forwarders is handed back through VBaseDealloc.
 */
using System;
using System.Runtime.InteropServices;
using ManagedFramework;

internal partial class Module1
{
	internal static unsafe VTextureObject* CubeMapHandle_cl_GetCubeMapTexture(CubeMapHandle_cl* Instance) 
	{
		// Reads the raw pointer held by the cube-map smart pointer embedded at offset 664 and
		// reinterprets it as a texture object. It adds no reference, so a null target comes back
		// as null and the caller gains no ownership.
		VTextureObject *returnValue = (VTextureObject*)VisRenderableCubeMapPtr_GetPtr((VisRenderableCubeMapPtr*)((IntPtr)Instance + 664));
		return returnValue;
	}

	/// <summary>
	/// Stores the flag as a byte at offset 712. It also writes 255 into the int at offset 684
	/// whatever bStatus is, so both fields change on every call.
	/// </summary>
	internal static unsafe void CubeMapHandle_cl_SetContinuousUpdate(CubeMapHandle_cl* Instance, [MarshalAs(UnmanagedType.U1)] bool bStatus) 
	{
		*((byte*)((IntPtr)Instance + 712)) = bStatus?(byte)1:(byte)0;
		*((int*)((IntPtr)Instance + 684)) = 255;
	}

	/// <summary>
	/// Stores the interval at offset 708, then copies that stored value into offset 672, so both
	/// fields end up holding fInterval. The last parameter is never read.
	/// </summary>
	internal static unsafe void CubeMapHandle_cl_SetRenderInterval(CubeMapHandle_cl* Instance, float fInterval, int iUnused) 
	{
		*((float*)((IntPtr)Instance + 708)) = fInterval;
		*((float*)((IntPtr)Instance + 672)) = *((float*)((IntPtr)Instance + 708));
	}

	/// <summary>
	/// Clears the stored target before Assign runs. Assign compares against the old value and
	/// releases it, so the clear keeps it from acting on leftover memory: the old value is null and
	/// nothing is released.
	/// </summary>
	internal static unsafe VDynamicMeshPtr* VDynamicMeshPtr_Construct(VDynamicMeshPtr* Instance, VDynamicMesh* pPtr) 
	{
		*((int*)Instance) = 0;
		VDynamicMeshPtr_Assign(Instance, pPtr);
		return Instance;
	}

	/// <summary>
	/// Releases the held reference only when the stored value is non-zero. The field is left as is
	/// afterwards, so a second Destruct on the same storage would release again.
	/// </summary>
	internal static unsafe void VDynamicMeshPtr_Destruct(VDynamicMeshPtr* Instance) 
	{
		if (*((int*)Instance) != 0)
		{
			VManagedResource_Release(*((VManagedResource**)Instance));
		}
	}

	/// <summary>
	/// Returns the stored pointer as is, without adding a reference.
	/// </summary>
	internal static unsafe VisRenderableCubeMap_cl* VisRenderableCubeMapPtr_GetPtr(VisRenderableCubeMapPtr* Instance) 
	{
		VisRenderableCubeMap_cl *returnValue = *((VisRenderableCubeMap_cl **)Instance);
		return returnValue;
	}

	/// <summary>
	/// Only clears the stored pointer. No reference is taken, so Destruct-style release logic has
	/// nothing to drop.
	/// </summary>
	internal static unsafe VBaseTexturePtr* VBaseTexturePtr_Construct(VBaseTexturePtr* Instance) 
	{
		*((int*)Instance) = 0;
		return Instance;
	}

	/// <summary>
	/// Dereference and GetPtr on these wrappers read the same stored pointer. Neither changes any
	/// reference count.
	/// </summary>
	internal static unsafe IDirect3DTexture9* VBaseTexturePtr_Dereference(VBaseTexturePtr* Instance) 
	{
		IDirect3DTexture9 *returnValue = *((IDirect3DTexture9 **)Instance);
		return returnValue;
	}

	internal static unsafe VSurfacePtr* VSurfacePtr_Construct(VSurfacePtr* Instance) 
	{
		*((int*)Instance) = 0;
		return Instance;
	}

	internal static unsafe IDirect3DSurface9* VSurfacePtr_Dereference(VSurfacePtr* Instance) 
	{
		IDirect3DSurface9 *returnValue = *((IDirect3DSurface9 **)Instance);
		return returnValue;
	}

	internal static unsafe IDirect3DSurface9* VSurfacePtr_GetPtr(VSurfacePtr* Instance) 
	{
		IDirect3DSurface9 *returnValue = *((IDirect3DSurface9 **)Instance);
		return returnValue;
	}

	/// <summary>
	/// Smart-pointer assignment. Assigning the current target returns at once, leaving counts
	/// unchanged. Otherwise the new pointer is stored before AddRef on it and Release on the old
	/// one, so anything Release triggers already sees the new target in place. Either side may be
	/// null, and that side is skipped.
	/// </summary>
	internal static unsafe void VDynamicMeshPtr_Assign(VDynamicMeshPtr* Instance, VDynamicMesh* pPtr) 
	{
		if (*((VDynamicMesh**)Instance) == pPtr)
		{
			return;
		}
		var pOldTarget = *((VDynamicMesh**)Instance);
		*((VDynamicMesh**)Instance) = pPtr;
		if (pPtr != null)
		{
			VManagedResource_AddRef((VManagedResource*)pPtr);
		}
		if (pOldTarget != null)
		{
			VManagedResource_Release((VManagedResource*)pOldTarget);
		}
	}

	internal static unsafe IDirect3DBaseTexture9* VD3DBaseTexturePtr_GetPtr(VD3DBaseTexturePtr* Instance) 
	{
		IDirect3DBaseTexture9 *returnValue = *((IDirect3DBaseTexture9 **)Instance);
		return returnValue;
	}

	/// <summary>
	/// Returns the Direct3D texture pointer held by the wrapper at offset 96, with no AddRef.
	/// </summary>
	internal static unsafe IDirect3DBaseTexture9* VTextureObject_GetD3DTexture(VTextureObject* Instance) 
	{
		IDirect3DBaseTexture9 *returnValue = VD3DBaseTexturePtr_GetPtr((VD3DBaseTexturePtr *)((IntPtr)Instance + 96));
		return returnValue;
	}

	/// <summary>
	/// Height is a 16-bit value at offset 74 and width one at offset 72. Both are widened to int on
	/// return.
	/// </summary>
	internal static unsafe int VTextureObject_GetTextureHeight(VTextureObject* Instance) 
	{
		int returnValue = *((short*)((IntPtr)Instance + 74));
		return returnValue;
	}

	internal static unsafe int VTextureObject_GetTextureWidth(VTextureObject* Instance) 
	{
		int returnValue = *((short*)((IntPtr)Instance + 72));
		return returnValue;
	}

	/// <summary>
	/// AsChar and GetChar both forward to VString_c_str and return the same buffer pointer.
	/// </summary>
	internal static unsafe sbyte* VString_AsChar(VString* Instance) 
	{
		sbyte *returnValue = VString_c_str(Instance);
		return returnValue;
	}

	internal static unsafe void VBaseDealloc_Delete(void* ptr) 
	{
		VBaseDealloc(ptr);
	}

	internal static unsafe void* VBaseAlloc_New(uint iSize) 
	{
		void *returnValue = VBaseAlloc(iSize);
		return returnValue;
	}

	internal static unsafe VString* VString_Construct(VString* Instance) 
	{
		*((int*)Instance) = 0;
		return Instance;
	}

	/// <summary>
	/// SetDynamic writes byte 87 and SetStatic writes byte 86. They are independent flags, so a
	/// mesh can have both set.
	/// </summary>
	internal static unsafe void VBaseMesh_SetDynamic(VBaseMesh* Instance, [MarshalAs(UnmanagedType.U1)] bool bStatus) 
	{
		*((byte*)Instance + 87) = bStatus?(byte)1:(byte)0;
	}

	internal static unsafe void VBaseMesh_SetStatic(VBaseMesh* Instance, [MarshalAs(UnmanagedType.U1)] bool bStatus) 
	{
		*((byte*)Instance + 86) = bStatus?(byte)1:(byte)0;
	}

	internal static unsafe VDynamicMesh* VDynamicMeshPtr_GetPtr(VDynamicMeshPtr* Instance) 
	{
		VDynamicMesh *returnValue = *((VDynamicMesh**)Instance);
		return returnValue;
	}

	/// <summary>
	/// Reads the mesh smart pointer embedded at offset 340 and returns its raw target without
	/// adding a reference. The entity keeps ownership.
	/// </summary>
	internal static unsafe VDynamicMesh* VisBaseEntity_cl_GetMesh(VisBaseEntity_cl* Instance) 
	{
		VDynamicMesh *returnValue = VDynamicMeshPtr_GetPtr((VDynamicMeshPtr *)((IntPtr)Instance + 340));
		return returnValue;
	}

	internal static unsafe sbyte* VString_GetChar(VString* Instance) 
	{
		sbyte *returnValue = VString_c_str(Instance);
		return returnValue;
	}

	/// <summary>
	/// Unpacks a 32-bit value byte by byte. Bits 0–7 go to offset 2, bits 8–15 to offset 1, bits
	/// 16–23 to offset 0 and bits 24–31 to offset 3. For example, 0x11223344 stores 0x44 at byte 2,
	/// 0x33 at byte 1, 0x22 at byte 0 and 0x11 at byte 3. The four-argument overload puts red at
	/// offset 2, so the lowest byte here lands in the red slot.
	/// </summary>
	internal static unsafe void VColorRef_SetRGBA(VColorRef* Instance, uint rgba) 
	{
		*((byte*)Instance + 2) = (byte)(rgba & 255);
		*((byte*)Instance + 1) = (byte)((rgba >> 8) & 255);
		*((byte*)Instance) = (byte)((rgba >> 16) & 255);
		*((byte*)Instance + 3) = (byte)((rgba >> 24) & 255);
	}

	/// <summary>
	/// Sets all four channel bytes to zero.
	/// </summary>
	internal static unsafe VColorRef* VColorRef_Construct(VColorRef* Instance) 
	{
		VColorRef_SetRGBA(Instance, 0);
		return Instance;
	}

	internal static unsafe hkvVec3* hkvVec3_Construct(hkvVec3* Instance, float _x, float _y, float _z) 
	{
		*((float*)Instance) = _x;
		*((float*)((IntPtr)Instance + 4)) = _y;
		*((float*)((IntPtr)Instance + 8)) = _z;
		return Instance;
	}

	/// <summary>
	/// The static-shadow flag of an entity is the byte at offset 653. Decoration groups keep their
	/// static and dynamic shadow flags at bytes 656 and 658.
	/// </summary>
	internal static unsafe void VisBaseEntity_cl_SetCastStaticShadow(VisBaseEntity_cl* Instance, [MarshalAs(UnmanagedType.U1)] bool bStatus) 
	{
		*((byte*)Instance + 653) = (bStatus == true) ? (byte)1 : (byte)0;
	}

	internal static unsafe void delete(void* ptr) 
	{
		VBaseDealloc(ptr);
	}

	internal static unsafe float VTerrainDecorationInstance_GetFadeOutDistance(VTerrainDecorationInstance* Instance) 
	{
		float returnValue = *((float*)((IntPtr)Instance + 48));
		return returnValue;
	}

	/// <summary>
	/// Only releases the model reference held at offset 56. No other field of the instance is
	/// touched.
	/// </summary>
	internal static unsafe void VTerrainDecorationInstance_Destruct(VTerrainDecorationInstance* Instance) 
	{
		VTerrainDecorationModelPtr_Destruct((VTerrainDecorationModelPtr*)((IntPtr)Instance + 56));
	}

	internal static unsafe void VTerrainDecorationGroup_SetCastStaticShadow(VTerrainDecorationGroup* Instance, [MarshalAs(UnmanagedType.U1)] bool bStatus) 
	{
		*((byte*)Instance + 656) = (bStatus == true) ? (byte)1 : (byte)0;
	}

	internal static unsafe void VTerrainDecorationGroup_SetCastDynamicShadow(VTerrainDecorationGroup* Instance, [MarshalAs(UnmanagedType.U1)] bool bStatus) 
	{
		*((byte*)Instance + 658) = (bStatus == true) ? (byte)1 : (byte)0;
	}

	/// <summary>
	/// Zeroes the vector at offset 0 and the 3x3 matrix at offset 12 (36 bytes, ending at 48), then
	/// initialises the scalar fields. The tint at 52 is first cleared and then set to 255 on all
	/// four channels, so a fresh instance ends up white and fully opaque. The float at 48 starts at
	/// 1, the short at 64 at -1, and the int at 80, which is the key read by
	/// VGroupInstance_CompareSortingKey, starts at 0.
	/// </summary>
	internal static unsafe VGroupInstance* VGroupInstance_Construct(VGroupInstance* Instance) 
	{
		hkvVec3_Construct((hkvVec3*)Instance);
		hkvMat3_Construct((hkvMat3*)((IntPtr)Instance + 12));
		VColorRef* pTint = (VColorRef*)((IntPtr)Instance + 52);
		VColorRef_Construct(pTint);
		*((float*)((IntPtr)Instance + 48)) = 1f;
		*((float*)((IntPtr)Instance + 76)) = 0f;
		*((float*)((IntPtr)Instance + 72)) = 0f;
		*((float*)((IntPtr)Instance + 60)) = 0f;
		*((float*)((IntPtr)Instance + 56)) = 0f;
		*((int*)((IntPtr)Instance + 80)) = 0;
		*((short*)((IntPtr)Instance + 64)) = -1;
		*((float*)((IntPtr)Instance + 68)) = 0f;
		VColorRef_SetRGBA(pTint, 255u, 255u, 255u, 255u);
		return Instance;
	}

	/// <summary>
	/// Clears the four ints that make up the structure.
	/// </summary>
	internal static unsafe VGroupInstanceFile* VGroupInstanceFile_Construct(VGroupInstanceFile* Instance) 
	{
		*((int*)Instance) = 0;
		*((int*)((IntPtr)Instance + 4)) = 0;
		*((int*)((IntPtr)Instance + 8)) = 0;
		*((int*)((IntPtr)Instance + 12)) = 0;
		return Instance;
	}

	/// <summary>
	/// The collection is laid out as a group list at offset 0. It is built with an initial capacity
	/// of 0, and its destructor forwards to the list destructor.
	/// </summary>
	internal static unsafe VTerrainDecorationGroupCollection* VTerrainDecorationGroupCollection_Construct(VTerrainDecorationGroupCollection *Instance) 
	{
		VTerrainDecorationGroupList_Construct((VTerrainDecorationGroupList*)Instance, 0);
		return Instance;
	}

	/// <summary>
	/// Always runs the destructor. Memory is freed only when bit 0 of c is set; c = 1 destroys and
	/// frees, c = 0 only destroys. The same address is returned either way, and after a free it
	/// must not be dereferenced.
	/// </summary>
	internal static unsafe void* VTerrainDecorationGroupCollection_DeletingDestruct(VTerrainDecorationGroupCollection *ptr, uint c) 
	{
		VTerrainDecorationGroupCollection_Destruct(ptr);
		if ((c & 1) != 0)
		{
			delete((void*)ptr);
		}
		void *returnValue = (void*)ptr;
		return returnValue;
	}

	internal static unsafe void VTerrainDecorationGroupCollection_Destruct(VTerrainDecorationGroupCollection *Instance) 
	{
		VTerrainDecorationGroupList_Destruct((VTerrainDecorationGroupList*)Instance);
	}

	/// <summary>
	/// Comparator of the qsort kind over group instances. It returns the second key minus the
	/// first, which yields descending order by the int at offset 80. For keys 5 (first) and 3
	/// (second) it returns -2, so the instance with key 5 sorts first.
	/// </summary>
	internal static unsafe int VGroupInstance_CompareSortingKey(void *arg1, void *arg2) 
	{
		var pInstance1 = (VGroupInstance*)arg1;
		var pInstance2 = (VGroupInstance*)arg2;
		var iRes = (*((int*)((IntPtr)pInstance2 + 80))) - (*((int*)((IntPtr)pInstance1 + 80)));
		return iRes;
	}

	internal static unsafe VTerrainDecorationModelPtr* VTerrainDecorationModelPtr_Construct(VTerrainDecorationModelPtr* Instance) 
	{
		*((int*)Instance) = 0;
		return Instance;
	}

	/// <summary>
	/// Copy construction. It clears the new pointer, then assigns the source's target, so the
	/// shared model gains one reference; a null source target leaves the copy null.
	/// </summary>
	internal static unsafe VTerrainDecorationModelPtr* VTerrainDecorationModelPtr_Construct(VTerrainDecorationModelPtr* Instance, VTerrainDecorationModelPtr* other) 
	{
		*((int*)Instance) = 0;
		VTerrainDecorationModelPtr_Assign(Instance, VTerrainDecorationModelPtr_GetPtr(other));
		return Instance;
	}

	internal static unsafe void VTerrainDecorationModelPtr_Destruct(VTerrainDecorationModelPtr* Instance) 
	{
		if (*((int*)Instance) != 0)
		{
			VManagedResource_Release(*((VManagedResource**)Instance));
		}
	}

	/// <summary>
	/// Same as Assign, but returns the wrapper so calls can be chained.
	/// </summary>
	internal static unsafe VTerrainDecorationModelPtr* VTerrainDecorationModelPtr_AssignPtr(VTerrainDecorationModelPtr* Instance, IVTerrainDecorationModel* pPtr) 
	{
		VTerrainDecorationModelPtr_Assign(Instance, pPtr);
		return Instance;
	}

	internal static unsafe IVTerrainDecorationModel* VTerrainDecorationModelPtr_Dereference(VTerrainDecorationModelPtr* Instance) 
	{
		IVTerrainDecorationModel *returnValue = *((IVTerrainDecorationModel**)Instance);
		return returnValue;
	}

	/// <summary>
	/// The list keeps an int count at offset 0, the int at offset 4 that Reserve hands to
	/// ReallocateArray by pointer, and the data pointer at offset 8. All three are cleared before
	/// Reserve, so the first reallocation starts from an empty state.
	/// </summary>
	internal static unsafe VTerrainDecorationGroupList* VTerrainDecorationGroupList_Construct(VTerrainDecorationGroupList* Instance, int iInitCapacity) 
	{
		*((int*)((IntPtr)Instance + 4)) = 0;
		*((int*)Instance) = 0;
		*((int*)((IntPtr)Instance + 8)) = 0;
		VTerrainDecorationGroupList_Reserve(Instance, iInitCapacity);
		return Instance;
	}

	/// <summary>
	/// Clear runs first, then the data buffer is freed and the data field reset to 0. Destroying
	/// the list a second time therefore does not free the buffer again.
	/// </summary>
	internal static unsafe void VTerrainDecorationGroupList_Destruct(VTerrainDecorationGroupList* Instance) 
	{
		VTerrainDecorationGroupList_Clear(Instance);
		if (*((int*)((IntPtr)Instance + 8)) != 0)
		{
			VBaseDealloc_Free(*((void**)((IntPtr)Instance + 8)));
			*((int*)((IntPtr)Instance + 8)) = 0;
		}
	}

	/// <summary>
	/// Returns the count kept at offset 0.
	/// </summary>
	internal static unsafe int VTerrainDecorationGroupList_Size(VTerrainDecorationGroupList* Instance) 
	{
		int returnValue = *((int*)Instance);
		return returnValue;
	}

	/// <summary>
	/// Same ordering as VDynamicMeshPtr_Assign: store the new target, AddRef it if non-null, then
	/// Release the old one if non-null. Self-assignment returns early.
	/// </summary>
	internal static unsafe void VTerrainDecorationModelPtr_Assign(VTerrainDecorationModelPtr* Instance, IVTerrainDecorationModel* pPtr) 
	{
		if (*((IVTerrainDecorationModel**)Instance) == pPtr)
		{
			return;
		}
		var pOldTarget = *((IVTerrainDecorationModel**)Instance);
		*((IVTerrainDecorationModel**)Instance) = pPtr;
		if (pPtr != null)
		{
			VManagedResource_AddRef((VManagedResource*)pPtr);
		}
		if (pOldTarget != null)
		{
			VManagedResource_Release((VManagedResource*)pOldTarget);
		}
	}

	internal static unsafe IVTerrainDecorationModel* VTerrainDecorationModelPtr_GetPtr(VTerrainDecorationModelPtr* Instance) 
	{
		IVTerrainDecorationModel *returnValue = *((IVTerrainDecorationModel**)Instance);
		return returnValue;
	}

	/// <summary>
	/// ReallocateArray receives the current data value, a pointer to the int at offset 4 so it can
	/// update it, and the requested count. Its result replaces the data field.
	/// </summary>
	internal static unsafe void VTerrainDecorationGroupList_Reserve(VTerrainDecorationGroupList* Instance, int iCount) 
	{
		*((int*)((IntPtr)Instance + 8)) = ReallocateArray(*((int*)((IntPtr)Instance + 8)), (int*)((IntPtr)Instance + 4), iCount);
	}

	/// <summary>
	/// InterlockedIncrement adds one atomically and returns the incremented value.
	/// </summary>
	internal static unsafe int VInterlockedManip_Increment(int* i32) 
	{
		int returnValue = InterlockedIncrement(i32);
		return returnValue;
	}

	/// <summary>
	/// The reference count is the int at offset 4. The returned value is the count after the
	/// increment.
	/// </summary>
	internal static unsafe uint VRefCounter_AddRef(VRefCounter* Instance) 
	{
		uint returnValue = (uint) VInterlockedManip_Increment((int*)((IntPtr)Instance + 4));
		return returnValue;
	}

	/// <summary>
	/// Multiplies by about 180/π. For example, π/2 radians gives 90.
	/// </summary>
	internal static float VMath_RadToDeg(float f) 
	{
		var returnValue = 57.295776f * f;
		return returnValue;
	}

	/// <summary>
	/// Fills the three outputs in radians through hkvMath_getEulerAngles, then converts each one to
	/// degrees in place. The out pointers must all be valid and writable.
	/// </summary>
	internal static unsafe void hkvMath_getAbsEulerAngles(hkvMat3* m, float* out_fRotation1, float* out_fRotation2, float* out_fRotation3, hkvEulerMode.Enum EulerMode) 
	{
		hkvMath_getEulerAngles(m, out_fRotation1, out_fRotation2, out_fRotation3, EulerMode);
		*out_fRotation1 = VMath_RadToDeg(*out_fRotation1);
		*out_fRotation2 = VMath_RadToDeg(*out_fRotation2);
		*out_fRotation3 = VMath_RadToDeg(*out_fRotation3);
	}

	/// <summary>
	/// Asserts that the matrix is finite, then returns roll, pitch and yaw in degrees using the
	/// default Euler mode.
	/// </summary>
	internal static unsafe void hkvMat3_getAsEulerAngles(hkvMat3* Instance, float* out_fRoll, float* out_fPitch, float* out_fYaw) 
	{
		hkvMat3_assertFinite(Instance);
		hkvMath_getAbsEulerAngles(Instance, out_fRoll, out_fPitch, out_fYaw, hkvEulerMode.Enum.Default);
	}

	/// <summary>
	/// Returns the address of the box embedded at offset 4, not a copy, so writes through it change
	/// the visibility data.
	/// </summary>
	internal static unsafe hkvAlignedBBox* VVisibilityData_GetBoundingBox(VVisibilityData* Instance) 
	{
		hkvAlignedBBox* returnValue = (hkvAlignedBBox*)((IntPtr)Instance + 4);
		return returnValue;
	}

	/// <summary>
	/// The box holds its min corner at offset 0 and its max corner at offset 12. Both are zeroed
	/// once by construction and once more by set, leaving an empty box at the origin that still
	/// passes isValid.
	/// </summary>
	internal static unsafe hkvAlignedBBox* hkvAlignedBBox_Construct(hkvAlignedBBox* Instance) 
	{
		hkvVec3_Construct((hkvVec3*)Instance);
		hkvVec3_Construct((hkvVec3*)((IntPtr)Instance + 12));
		hkvVec3_set((hkvVec3*)Instance, hkvNumTraits_Float_getZero());
		hkvVec3_set((hkvVec3*)((IntPtr)Instance + 12), hkvNumTraits_Float_getZero());
		return Instance;
	}

	internal static unsafe void hkvMat3_set(hkvMat3* Instance, float c0r0, float c1r0, float c2r0, float c0r1, float c1r1, float c2r1, float c0r2, float c1r2, float c2r2, hkvMat3.Layout layout) 
	{
		// Storage is column by column: the element at column c, row r sits at byte c*12 + r*4, as
		// hkvMat3_transformDirection also assumes. In RowMajor mode the arguments arrive row by
		// row and are scattered to those slots; c1r0, for example, goes to byte 12. In the other
		// mode the nine arguments are written straight into storage order, so the caller supplies
		// them column by column.
		if (layout == hkvMat3.Layout.RowMajor)
		{
			*((float*)Instance) = c0r0;
			*((float*)((IntPtr)Instance + 12)) = c1r0;
			*((float*)((IntPtr)Instance + 24)) = c2r0;
			*((float*)((IntPtr)Instance + 4)) = c0r1;
			*((float*)((IntPtr)Instance + 16)) = c1r1;
			*((float*)((IntPtr)Instance + 28)) = c2r1;
			*((float*)((IntPtr)Instance + 8)) = c0r2;
			*((float*)((IntPtr)Instance + 20)) = c1r2;
			*((float*)((IntPtr)Instance + 32)) = c2r2;
		}
		else
		{
			*((float*)Instance) = c0r0;
			*((float*)((IntPtr)Instance + 4)) = c1r0;
			*((float*)((IntPtr)Instance + 8)) = c2r0;
			*((float*)((IntPtr)Instance + 12)) = c0r1;
			*((float*)((IntPtr)Instance + 16)) = c1r1;
			*((float*)((IntPtr)Instance + 20)) = c2r1;
			*((float*)((IntPtr)Instance + 24)) = c0r2;
			*((float*)((IntPtr)Instance + 28)) = c1r2;
			*((float*)((IntPtr)Instance + 32)) = c2r2;
		}
	}

	internal static unsafe hkvMat3* hkvMat3_Construct(hkvMat3* Instance, float c0r0, float c1r0, float c2r0, float c0r1, float c1r1, float c2r1, float c0r2, float c1r2, float c2r2, hkvMat3.Layout layout) 
	{
		hkvMat3_set(Instance, c0r0, c1r0, c2r0, c0r1, c1r1, c2r1, c0r2, c1r2, c2r2, layout);
		return Instance;
	}

	/// <summary>
	/// The identity is symmetric, so the layout argument does not change the result.
	/// </summary>
	internal static unsafe hkvMat3* hkvMat3_IdentityMatrix(hkvMat3* Instance) 
	{
		hkvMat3_Construct(Instance, 1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f, hkvMat3.Layout.RowMajor);
		return Instance;
	}

	internal static unsafe void hkvVec3_SetZero(hkvVec3* Instance) 
	{
		*((float*)Instance) = 0f;
		*((float*)((IntPtr)Instance + 4)) = 0f;
		*((float*)((IntPtr)Instance + 8)) = 0f;
	}

	/// <summary>
	/// The init argument is ignored. Only the first three floats of the plane are zeroed through
	/// the one-argument vector constructor, and any field after them stays as it was.
	/// </summary>
	internal static unsafe hkvPlane *hkvPlane_Construct(hkvPlane *Instance, hkvInit_None init) 
	{
		hkvVec3_Construct((hkvVec3*)Instance);
		return Instance;
	}

	internal static unsafe VisTraceLineInfo_t* VisTraceLineInfo_t_Construct(VisTraceLineInfo_t* Instance) 
	{
		// Only the plane member gets zeroed floats, and only its first three. The vectors at 24
		// and 60 and the 2-vector at 72 are left untouched, and the int at offset 0 is cleared.
		hkvVec3_Construct((hkvVec3*)((IntPtr)Instance + 24), hkvInit_none);
		hkvPlane_Construct((hkvPlane*)((IntPtr)Instance + 44), hkvInit_none);
		hkvVec3_Construct((hkvVec3*)((IntPtr)Instance + 60), hkvInit_none);
		hkvVec2_Construct((hkvVec2*)((IntPtr)Instance + 72), hkvInit_none);
		*((int*)Instance) = 0;
		return Instance;
	}

	/// <summary>
	/// Size along an axis is max minus min. For example, min.x = 2 and max.x = 5 give 3. For a box
	/// reset by setInvalid the result is a huge negative number.
	/// </summary>
	internal static unsafe float hkvAlignedBBox_getSizeX(hkvAlignedBBox* Instance) 
	{
		hkvAlignedBBox_assertValid(Instance);
		var returnValue = *((float*)((IntPtr)Instance + 12)) - *((float*)Instance);
		return returnValue;
	}

	internal static unsafe float hkvAlignedBBox_getSizeY(hkvAlignedBBox* Instance) 
	{
		hkvAlignedBBox_assertValid(Instance);
		var returnValue = *((float*)((IntPtr)Instance + 16)) - *((float*)((IntPtr)Instance + 4));
		return returnValue;
	}

	internal static unsafe void* @new(uint iSize) 
	{
		void *returnValue = VBaseAlloc(iSize);
		return returnValue;
	}

	/// <summary>
	/// Asserts finiteness and returns the same pointer. hkvMat3_Self returns it with no check.
	/// </summary>
	internal static unsafe hkvMat3* hkvMat3_GetChecked(hkvMat3* Instance) 
	{
		hkvMat3_assertFinite(Instance);
		return Instance;
	}

	internal static unsafe hkvMat3* hkvMat3_Self(hkvMat3* Instance) 
	{
		return Instance;
	}

	internal static unsafe void VColorRef_SetRGBA(VColorRef* Instance, uint red, uint green, uint blue, uint alpha) 
	{
		*((byte*)Instance + 2) = (byte)red;
		*((byte*)Instance + 1) = (byte) green;
		*((byte*)Instance) = (byte)blue;
		*((byte*)Instance + 3) = (byte)alpha;
	}

	/// <summary>
	/// Masks the int at offset 8 with eFlag and reports true when the masked value is greater than
	/// zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VTypedObject_GetObjectFlag(VTypedObject* Instance, VObjectFlags_e eFlag) 
	{
		int iFlagSet = ((*((int*)((IntPtr)Instance + 8)) & (int)eFlag) > 0) ? 1 : 0;
		var returnValue = iFlagSet != 0;
		return returnValue? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VTypedObject_GetCompatibilityFlag(VTypedObject* Instance) 
	{
		var returnValue = VTypedObject_GetObjectFlag(Instance, VObjectFlags_e.V_OBJECTFLAG_COMPATIBILITY_1);
		return returnValue? true : false;
	}

	internal static unsafe void* VBaseAlloc_Alloc(uint iSize) 
	{
		void *returnValue = VBaseAlloc(iSize);
		return returnValue;
	}

	/// <summary>
	/// Grows the box to the componentwise union. For example, min (0,0,0) / max (1,1,1) with rhs
	/// min (-1,0.5,0) / max (2,0.5,3) gives min (-1,0,0) / max (2,1,3).
	/// </summary>
	internal static unsafe void hkvAlignedBBox_expandToInclude(hkvAlignedBBox* Instance, hkvAlignedBBox* rhs) 
	{
		hkvAlignedBBox_assertValid(Instance);
		hkvAlignedBBox_assertValid(rhs);
		hkvVec3_setMin((hkvVec3*)Instance, (hkvVec3*)rhs);
		hkvVec3_setMax((hkvVec3*)((IntPtr)Instance + 12), (hkvVec3*)((IntPtr)rhs + 12));
	}

	internal static unsafe void hkvVec3_set(hkvVec3* Instance, float value) 
	{
		*((float*)Instance) = value;
		*((float*)((IntPtr)Instance + 4)) = value;
		*((float*)((IntPtr)Instance + 8)) = value;
	}

	/// <summary>
	/// Puts the min corner at +3.40282e38 and the max corner at -3.40282e38 on every axis, so
	/// isValid's min ≤ max test fails on all three axes.
	/// </summary>
	internal static unsafe void hkvAlignedBBox_setInvalid(hkvAlignedBBox* Instance) 
	{
		hkvVec3_set((hkvVec3*)Instance, 3.40282e+38f);
		hkvVec3_set((hkvVec3*)((IntPtr)Instance + 12), -3.40282e+38f);
	}

	/// <summary>
	/// A box is valid only when min ≤ max holds on all three axes. A flat or point box with min
	/// equal to max counts as valid.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool hkvAlignedBBox_isValid(hkvAlignedBBox* Instance) 
	{
		hkvAlignedBBox_assertValid(Instance);
		var returnValue = (*((float*)Instance) <= *((float*)((IntPtr)Instance + 12))
			&& *((float*)((IntPtr)Instance + 4)) <= *((float*)((IntPtr)Instance + 16))
			&& *((float*)((IntPtr)Instance + 8)) <= *((float*)((IntPtr)Instance + 20)));
		return returnValue? true : false;
	}

	internal static unsafe void hkvMat4_set3x3Matrix(hkvMat4* Instance, hkvMat3* mRot) 
	{
		// The outer index steps through groups of three floats in the 3x3 matrix (12-byte stride)
		// and groups of four in the 4x4 matrix (16-byte stride). The fourth float of each 4x4
		// group and the fourth group are left untouched. For example, the 3x3 float at byte 16
		// lands at byte 20 of the 4x4.
		for (uint row = 0; row < 3; )
		{
			for (uint col = 0; col < 3; )
			{
				*((float*)((IntPtr)Instance + (int)(row * 16) + (int)(col * 4))) = *((float*)((IntPtr)mRot + (int)(row * 12) + (int)(col * 4)));
				++col;
			}
			++row;
		}
	}

	/// <summary>
	/// Translation occupies bytes 48, 52 and 56, which begin the fourth group of four. Byte 60 and
	/// the 3x3 part are left as they were.
	/// </summary>
	internal static unsafe void hkvMat4_setTranslate(hkvMat4* Instance, hkvVec3* vTranslation) 
	{
		float fX, fY, fZ;
		fX = *((float*)vTranslation);
		fY = *((float*)((IntPtr)vTranslation + 4));
		fZ = *((float*)((IntPtr)vTranslation + 8));
		*((float*)((IntPtr)Instance + 48)) = fX;
		*((float*)((IntPtr)Instance + 52)) = fY;
		*((float*)((IntPtr)Instance + 56)) = fZ;
	}

	internal static unsafe hkvMat4* hkvMat4_Construct(hkvMat4* Instance, hkvMat3* m3x3, hkvVec3* vTranslation) 
	{
		hkvMat4_set(Instance, m3x3, vTranslation);
		return Instance;
	}

	/// <summary>
	/// Scales all nine entries in place after the finiteness assertion.
	/// </summary>
	internal static unsafe void hkvMat3_mul(hkvMat3* Instance, float f) 
	{
		hkvMat3_assertFinite(Instance);
		for (int i = 0; i < 9; i++)
		{
			*((float*)((IntPtr)Instance + i * 4)) = *((float*)((IntPtr)Instance + i * 4)) * f;
		}
	}

	/// <summary>
	/// Does nothing, so the matrix keeps whatever bytes were already there. The two- and
	/// three-component constructors that take hkvInit_None behave the same way, and callers must
	/// set every field themselves.
	/// </summary>
	internal static unsafe hkvMat3* hkvMat3_Construct(hkvMat3 *Instance, hkvInit_None init) 
	{
		return Instance;
	}

	/// <summary>
	/// Uses the same byte layout as VColorRef_SetRGBA: blue at 0, green at 1, red at 2, alpha at 3.
	/// The uint overload of SetRGBA keeps only the low 8 bits of each argument, so 300 becomes 44.
	/// </summary>
	internal static unsafe VColorRef* VColorRef_Construct(VColorRef* Instance, byte red, byte green, byte blue, byte alpha) 
	{
		*((byte*)Instance + 2) = red;
		*((byte*)Instance + 1) = green;
		*((byte*)Instance) = blue;
		*((byte*)Instance + 3) = alpha;
		return Instance;
	}

	/// <summary>
	/// Fills all nine entries with zero; the result is not the identity.
	/// </summary>
	internal static unsafe hkvMat3* hkvMat3_Construct(hkvMat3* Instance) 
	{
		float fDefault = hkvNumTraits_Float_getZero();
		for (int i = 0; i < 9; i++)
		{
			*((float*)((IntPtr)Instance + i * 4)) = fDefault;
		}
		return Instance;
	}

	/// <summary>
	/// Reads the four channel bytes as one 32-bit value in memory order.
	/// </summary>
	internal static unsafe uint VColorRef_GetRGBA(VColorRef* Instance) 
	{
		var returnValue = *((uint*)Instance);
		return returnValue;
	}

	internal static unsafe hkvVec4* hkvVec4_Construct(hkvVec4* Instance, float _x, float _y, float _z, float _w) 
	{
		*((float*)((IntPtr)Instance)) = _x;
		*((float*)((IntPtr)Instance + 4)) = _y;
		*((float*)((IntPtr)Instance + 8)) = _z;
		*((float*)((IntPtr)Instance + 12)) = _w;
		return Instance;
	}

	/// <summary>
	/// When the two values are equal, hkvMath_Min returns t2 and hkvMath_Max returns t1.
	/// </summary>
	internal static float hkvMath_Min(float t1, float t2) 
	{
		var returnValue = t1 < t2 ? t1 : t2;
		return returnValue;
	}

	/// <summary>
	/// All six inputs are copied into locals before anything is written, so Instance may be the
	/// same as lhs or rhs. The two-argument overloads depend on this by passing Instance as lhs.
	/// </summary>
	internal static unsafe void hkvVec3_setMin(hkvVec3* Instance, hkvVec3* lhs, hkvVec3* rhs) 
	{
		hkvVec3_assertFinite(lhs);
		hkvVec3_assertFinite(rhs);
		float fLhsX = *((float*)lhs);
		float fLhsY = *((float*)((IntPtr)lhs + 4));
		float fLhsZ = *((float*)((IntPtr)lhs + 8));
		float fRhsX = *((float*)rhs);
		float fRhsY = *((float*)((IntPtr)rhs + 4));
		float fRhsZ = *((float*)((IntPtr)rhs + 8));
		*((float*)Instance) = hkvMath_Min(fLhsX, fRhsX);
		*((float*)((IntPtr)Instance + 4)) = hkvMath_Min(fLhsY, fRhsY);
		*((float*)((IntPtr)Instance + 8)) = hkvMath_Min(fLhsZ, fRhsZ);
	}

	internal static unsafe void hkvVec3_setMin(hkvVec3* Instance, hkvVec3* rhs) 
	{
		hkvVec3_setMin(Instance, Instance, rhs);
	}

	internal static float hkvMath_Max(float t1, float t2) 
	{
		var returnValue = t1 < t2 ? t2 : t1;
		return returnValue;
	}

	internal static unsafe void hkvVec3_setMax(hkvVec3* Instance, hkvVec3* lhs, hkvVec3* rhs) 
	{
		hkvVec3_assertFinite(lhs);
		hkvVec3_assertFinite(rhs);
		float fLhsX = *((float*)lhs);
		float fLhsY = *((float*)((IntPtr)lhs + 4));
		float fLhsZ = *((float*)((IntPtr)lhs + 8));
		float fRhsX = *((float*)rhs);
		float fRhsY = *((float*)((IntPtr)rhs + 4));
		float fRhsZ = *((float*)((IntPtr)rhs + 8));
		*((float*)Instance) = hkvMath_Max(fLhsX, fRhsX);
		*((float*)((IntPtr)Instance + 4)) = hkvMath_Max(fLhsY, fRhsY);
		*((float*)((IntPtr)Instance + 8)) = hkvMath_Max(fLhsZ, fRhsZ);
	}

	internal static unsafe void hkvVec3_setMax(hkvVec3* Instance, hkvVec3* rhs) 
	{
		hkvVec3_setMax(Instance, Instance, rhs);
	}

	/// <summary>
	/// A vector is valid only when all three components are finite, so any NaN or infinity makes it
	/// invalid.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool hkvVec3_isValid(hkvVec3* Instance) 
	{
		var returnValue = hkvMath_isFiniteNumber(*((float*)Instance))
			&& hkvMath_isFiniteNumber(*((float*)((IntPtr)Instance + 4)))
			&& hkvMath_isFiniteNumber(*((float*)((IntPtr)Instance + 8)));
		return returnValue? true : false;
	}

	/// <summary>
	/// The add and sub routines below likewise read rhs into locals first, so passing the same
	/// vector twice doubles it or zeroes it.
	/// </summary>
	internal static unsafe void hkvVec3_mul(hkvVec3* Instance, float f) 
	{
		hkvVec3_assertFinite(Instance);
		*((float*)Instance) = *((float*)Instance) * f;
		*((float*)((IntPtr)Instance + 4)) = *((float*)((IntPtr)Instance + 4)) * f;
		*((float*)((IntPtr)Instance + 8)) = *((float*)((IntPtr)Instance + 8)) * f;
	}

	internal static float hkvMath_inverseSqrt(float f) 
	{
		float returnValue = 1 / sqrtf(f);
		return returnValue;
	}

	/// <summary>
	/// Returns 1/√(x²+y²+z²). For a zero vector this is infinity, and scaling by it produces NaN;
	/// that is why hkvVec3_normalizeIfNotZero checks first.
	/// </summary>
	internal static unsafe float hkvVec3_getInverseLength(hkvVec3* Instance) 
	{
		float returnValue = hkvMath_inverseSqrt(hkvVec3_getLengthSquared(Instance));
		return returnValue;
	}

	/// <summary>
	/// Scales the vector by its inverse length. For example, (3,4,0) has squared length 25, so the
	/// factor is 0.2 and the result is (0.6,0.8,0).
	/// </summary>
	internal static unsafe void hkvVec3_normalize(hkvVec3* Instance) 
	{
		hkvVec3_mul(Instance, hkvVec3_getInverseLength(Instance));
	}

	internal static unsafe hkvResult* hkvResult_Construct(hkvResult* Instance, hkvResultEnum eResult) 
	{
		*((int*)Instance) = (int)eResult;
		return Instance;
	}

	/// <summary>
	/// Fails without touching the vector when hkvVec3_isZero reports it as zero within fEpsilon or
	/// when any component is not finite; otherwise it normalizes in place. The outcome is written
	/// into the caller's result storage, and that same pointer is returned.
	/// </summary>
	internal static unsafe hkvResult* hkvVec3_normalizeIfNotZero(hkvVec3* Instance, hkvResult* result, float fEpsilon) 
	{
		hkvResult* returnValue;
		if (hkvVec3_isZero(Instance, fEpsilon) || !hkvVec3_isValid(Instance))
		{
			hkvResult_Construct(result, hkvResultEnum.HKV_FAILURE);
			returnValue = result;
		}
		else
		{
			hkvVec3_normalize(Instance);
			hkvResult_Construct(result, hkvResultEnum.HKV_SUCCESS);
			returnValue = result;
		}
		return returnValue;
	}

	internal static float sqrtf(float _X) 
	{
		// Math.Sqrt works in double and the result is narrowed to float. Negative input yields
		// NaN.
		var returnValue = (float)Math.Sqrt(_X);
		return returnValue;
	}

	internal static float hkvMath_sqrt(float f) 
	{
		var returnValue = sqrtf(f);
		return returnValue;
	}

	/// <summary>
	/// Returns the dot product with itself. For example, (1,2,2) gives 9.
	/// </summary>
	internal static unsafe float hkvVec3_getLengthSquared(hkvVec3* Instance) 
	{
		hkvVec3_assertFinite(Instance);
		float fX = *((float*)Instance);
		float fY = *((float*)((IntPtr)Instance + 4));
		float fZ = *((float*)((IntPtr)Instance + 8));
		var returnValue = fX * fX + fY * fY + fZ * fZ;
		return returnValue;
	}

	internal static unsafe void VBaseDealloc_Free(void* ptr) 
	{
		VBaseDealloc(ptr);
	}

	/// <summary>
	/// Computes M·v, using the column-by-column storage described at hkvMat3_set. The x result is
	/// row 0 (bytes 0, 12, 24) dotted with v. v is read into locals first, so result may be the
	/// same vector as v. No translation is involved.
	/// </summary>
	internal static unsafe hkvVec3* hkvMat3_transformDirection(hkvMat3* Instance, hkvVec3* result, hkvVec3* v) 
	{
		hkvMat3_assertFinite(Instance);
		float fX = *((float*)v);
		float fY = *((float*)((IntPtr)v + 4));
		float fZ = *((float*)((IntPtr)v + 8));
		float fResX = *((float*)Instance) * fX + *((float*)((IntPtr)Instance + 12)) * fY + *((float*)((IntPtr)Instance + 24)) * fZ;
		float fResY = *((float*)((IntPtr)Instance + 4)) * fX + *((float*)((IntPtr)Instance + 16)) * fY + *((float*)((IntPtr)Instance + 28)) * fZ;
		float fResZ = *((float*)((IntPtr)Instance + 8)) * fX + *((float*)((IntPtr)Instance + 20)) * fY + *((float*)((IntPtr)Instance + 32)) * fZ;
		hkvVec3_Construct(result, fResX, fResY, fResZ);
		return result;
	}

	internal static unsafe void hkvVec3_add(hkvVec3* Instance, hkvVec3* rhs) 
	{
		hkvVec3_assertFinite(Instance);
		hkvVec3_assertFinite(rhs);
		float fX = *((float*)rhs);
		float fY = *((float*)((IntPtr)rhs + 4));
		float fZ = *((float*)((IntPtr)rhs + 8));
		*((float*)Instance) = *((float*)Instance) + fX;
		*((float*)((IntPtr)Instance + 4)) = *((float*)((IntPtr)Instance + 4)) + fY;
		*((float*)((IntPtr)Instance + 8)) = *((float*)((IntPtr)Instance + 8)) + fZ;
	}

	internal static unsafe void hkvVec3_sub(hkvVec3* Instance, hkvVec3* rhs) 
	{
		hkvVec3_assertFinite(Instance);
		hkvVec3_assertFinite(rhs);
		float fX = *((float*)rhs);
		float fY = *((float*)((IntPtr)rhs + 4));
		float fZ = *((float*)((IntPtr)rhs + 8));
		*((float*)Instance) = *((float*)Instance) - fX;
		*((float*)((IntPtr)Instance + 4)) = *((float*)((IntPtr)Instance + 4)) - fY;
		*((float*)((IntPtr)Instance + 8)) = *((float*)((IntPtr)Instance + 8)) - fZ;
	}

	/// <summary>
	/// Copies all four channel bytes as a single int.
	/// </summary>
	internal static unsafe VColorRef* VColorRef_Assign(VColorRef* Instance, VColorRef* other) 
	{
		*((int*)Instance) = *((int*)other);
		return Instance;
	}

	internal static unsafe hkvVec2* hkvVec2_Construct(hkvVec2* Instance, hkvInit_None init) 
	{
		return Instance;
	}

	internal static unsafe hkvVec3* hkvVec3_Construct(hkvVec3* Instance, hkvInit_None init) 
	{
		return Instance;
	}

	internal static unsafe void hkvVec3_set(hkvVec3* Instance, float _x, float _y, float _z) 
	{
		*((float*)Instance) = _x;
		*((float*)((IntPtr)Instance + 4)) = _y;
		*((float*)((IntPtr)Instance + 8)) = _z;
	}

	internal static unsafe hkvVec3* hkvVec3_Construct(hkvVec3* Instance) 
	{
		*((float*)Instance) = hkvNumTraits_Float_getZero();
		*((float*)((IntPtr)Instance + 4)) = hkvNumTraits_Float_getZero();
		*((float*)((IntPtr)Instance + 8)) = hkvNumTraits_Float_getZero();
		return Instance;
	}

	/// <summary>
	/// The name string is embedded at offset 4. GetName returns its address, not a copy.
	/// </summary>
	internal static unsafe VString* VGNameable_GetName(VGNameable* Instance) 
	{
		VString *returnValue = (VString*)((IntPtr)Instance + 4);
		return returnValue;
	}

	internal static unsafe void VGNameable_SetName(VGNameable* Instance, VString* s) 
	{
		VString_Assign((VString*)((IntPtr)Instance + 4), s);
	}

	/// <summary>
	/// Copies only the name; no other field is set.
	/// </summary>
	internal static unsafe VGNameable* VGNameable_CopyConstruct(VGNameable *Instance, VGNameable *rhs) 
	{
		VString_Assign((VString*)((IntPtr)Instance + 4), (VString*)((IntPtr)rhs + 4));
		return Instance;
	}

	internal static unsafe hkvMat4* VGTransformable_GetWorldMatrix(VGTransformable *Instance) 
	{
		hkvMat4 *returnValue = (hkvMat4*)((IntPtr)Instance + 4);
		return returnValue;
	}

	/// <summary>
	/// The node's own string at offset 76 is copied first. The nameable part at offset 0 and the
	/// transformable part at offset 8 are then copied through their own copy constructors.
	/// </summary>
	internal static unsafe VGNode* VGNode_CopyConstruct(VGNode* Instance, VGNode* rhs) 
	{
		VString_Assign((VString*)((IntPtr)Instance + 76), (VString*)((IntPtr)rhs + 76));
		VGNameable_CopyConstruct((VGNameable*)Instance, (VGNameable*)rhs);
		var pSourceTransformable = rhs != null ? (VGNode*)((IntPtr)rhs + 8) : null;
		VGTransformable_CopyConstruct((VGTransformable*)((IntPtr)Instance + 8), (VGTransformable*)pSourceTransformable);
		return Instance;
	}

	internal static unsafe void VGVertex_SetCastShadow(VGVertex* Instance, [MarshalAs(UnmanagedType.U1)] bool b) 
	{
		*((byte*)Instance + 180) = b?(byte)1:(byte)0;
	}

	/// <summary>
	/// Type flags live in the int at offset 16 and render flags in the ushort at offset 14.
	/// VGGeometryInfo_Equals compares both fields.
	/// </summary>
	internal static unsafe void VGGeometryInfo_SetTypeFlags(VGGeometryInfo* Instance, uint t) 
	{
		*((int*)((IntPtr)Instance + 16)) = (int)t;
	}

	internal static unsafe void VGGeometryInfo_SetRenderFlags(VGGeometryInfo* Instance, ushort f) 
	{
		*((ushort*)((IntPtr)Instance + 14)) = f;
	}

	/// <summary>
	/// Compares the name string first and then each field in turn, stopping at the first mismatch.
	/// The floats at 28 and 32 are compared exactly with ==, so tiny differences, or NaN on either
	/// side, make the infos unequal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool VGGeometryInfo_Equals(VGGeometryInfo* Instance, VGGeometryInfo* rhs) 
	{
		var returnValue = VString_Equals((VString*)((IntPtr)Instance + 4), (VString*)((IntPtr)rhs + 4))
			&& *((int*)((IntPtr)Instance + 8)) == *((int*)((IntPtr)rhs + 8))
			&& *((ushort*)((IntPtr)Instance + 14)) == *((ushort*)((IntPtr)rhs + 14))
			&& *((short*)((IntPtr)Instance + 12)) == *((short*)((IntPtr)rhs + 12))
			&& *((int*)((IntPtr)Instance + 16)) == *((int*)((IntPtr)rhs + 16))
			&& *((int*)((IntPtr)Instance + 20)) == *((int*)((IntPtr)rhs + 20))
			&& *((ushort*)((IntPtr)Instance + 24)) == *((ushort*)((IntPtr)rhs + 24))
			&& *((ushort*)((IntPtr)Instance + 26)) == *((ushort*)((IntPtr)rhs + 26))
			&& *((float*)((IntPtr)Instance + 28)) == *((float*)((IntPtr)rhs + 28))
			&& *((float*)((IntPtr)Instance + 32)) == *((float*)((IntPtr)rhs + 32))
			&& hkvVec3_Equals((hkvVec3*)((IntPtr)Instance + 36), (hkvVec3*)((IntPtr)rhs + 36));
		return returnValue? true : false;
	}

	/// <summary>
	/// Appends the triangle to the array embedded at offset 4.
	/// </summary>
	internal static unsafe void VGTriangleList_AddTriangle(VGTriangleList* Instance, VGTriangleList.Triangle* t) 
	{
		VGTriangleArray_PushBack((VGTriangleArray*)((IntPtr)Instance + 4), t);
	}

	/// <summary>
	/// The vertex list at offset 124 and the triangle list at offset 408 are embedded in the mesh;
	/// these getters return their addresses.
	/// </summary>
	internal static unsafe VGVertexList* VGMesh_GetVertexList(VGMesh* Instance) 
	{
		VGVertexList *returnValue = (VGVertexList*)((IntPtr)Instance + 124);
		return returnValue;
	}

	internal static unsafe VGTriangleList* VGMesh_GetTriangleList(VGMesh* Instance) 
	{
		VGTriangleList *returnValue = (VGTriangleList*)((IntPtr)Instance + 408);
		return returnValue;
	}

	/// <summary>
	/// Subtracting 80 steps from the proxy to the object that contains it, whose nameable part is
	/// at 0 and transformable part at 8. Only the name and the world matrix are copied, from that
	/// object into inst.
	/// </summary>
	internal static unsafe void VGMeshProxy_GetInstanceProperties(VGMeshProxy* Instance, VGInstance* inst) 
	{
		VGNameable_SetName((VGNameable*)inst, VGNameable_GetName((VGNameable*)((IntPtr)Instance - 80)));
		VGTransformable_SetWorldMatrix((VGTransformable*)((IntPtr)inst + 8), VGTransformable_GetWorldMatrix((VGTransformable*)((IntPtr)Instance - 80 + 8)));
	}

	/// <summary>
	/// The reverse of GetInstanceProperties: copies inst's name and world matrix into the object
	/// that sits 80 bytes before the proxy.
	/// </summary>
	internal static unsafe void VGMeshProxy_SetInstanceProperties(VGMeshProxy* Instance, VGInstance* inst) 
	{
		VGNameable_SetName((VGNameable*)((IntPtr)Instance - 80), VGNameable_GetName((VGNameable*)inst));
		VGTransformable_SetWorldMatrix((VGTransformable*)((IntPtr)Instance - 80 + 8), VGTransformable_GetWorldMatrix((VGTransformable*)((IntPtr)inst + 8)));
	}
}
