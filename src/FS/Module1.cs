/*
 * Helpers that read and write fields of native engine objects by fixed byte offsets from a raw
 * pointer. Pointer fields are 32-bit int slots, so each takes 4 bytes in these layouts. Reference
 * slots follow one pattern: Construct writes 0, Set ignores the pointer it already holds and
 * otherwise stores the new one, adds a reference to it and releases the old one, Destruct releases
 * a non-zero slot, and DeletingDestruct destructs and then frees the object when bit 0 of its flag
 * is set. Around these are float math on vectors and 4x4 matrices, dynamic-array headers, resource
 * flag tests, and ear-clipping helpers for index wrap-around and point-in-triangle tests.
 */
using System;
using System.Runtime.InteropServices;
using FS;
using alien;
using VisionManaged;

namespace FS
{
    internal partial class Module1
    {
        /// <summary>
        /// The result comes straight from hkvVec3_isIdentical; this wrapper adds no tolerance or
        /// checks of its own.
        /// </summary>
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool hkvVec3_Equals( hkvVec3* lhs, hkvVec3* rhs )
        {
            bool functionReturnValue = default;
            functionReturnValue = hkvVec3_isIdentical( lhs, rhs );
            return functionReturnValue;
        }
        /// <summary>
        /// Calls dao with a fixed second argument of 0; bto and btp-style callers reach dao through
        /// this method.
        /// </summary>
        internal unsafe static void btn( VPList* @this )
        {
            dao( @this, 0 );
        }
        /// <summary>
        /// Reinterprets the visibility list as a VPList, so the list's leading fields must match
        /// the VPList layout for btn and dao to read them correctly.
        /// </summary>
        internal unsafe static void bto( VisibilityObjectList* @this )
        {
            btn( ( VPList* ) @this );
        }

        /// <summary>
        /// Casts the hs pointer to a visibility list and passes it to btp; nothing else happens
        /// here.
        /// </summary>
        internal unsafe static void btq( hs* @this )
        {
            btp( ( VisibilityObjectList* ) @this );
        }
        /// <summary>
        /// The element count is the int at byte offset 16 of the list header;
        /// VisibilityObjectList_GetLength reads this same slot through a cast.
        /// </summary>
        internal unsafe static int PList_GetLength( VPList* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 16 );
            return functionReturnValue;
        }
        internal unsafe static int VisibilityObjectList_GetLength( VisibilityObjectList* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = PList_GetLength( ( VPList* ) @this );
            return functionReturnValue;
        }
        /// <summary>
        /// Passes the element to dap as an untyped pointer, reusing the base list's routine for a
        /// typed visibility list.
        /// </summary>
        internal unsafe static void btt( VisibilityObjectList* @this, iu* ptr )
        {
            dap( ( VPList* ) @this, ( void* ) ptr );
        }
        /// <summary>
        /// Passes the pointer straight to VBaseDealloc; it does not destruct the object first.
        /// </summary>
        internal unsafe static void btv( void* ptr )
        {
            VBaseDealloc( ptr );
        }
        /// <summary>
        /// Returns the address of slot i, not the element, so a caller can read or replace the
        /// stored pointer; this method checks no bounds and leaves range handling to
        /// PList_ElementAt.
        /// </summary>
        internal unsafe static iu** VisibilityObjectList_GetAt( VisibilityObjectList* @this, int i )
        {
            iu** functionReturnValue = default;
            functionReturnValue = ( iu** ) PList_ElementAt( ( VPList* ) @this, i );
            return functionReturnValue;
        }

        /// <summary>
        /// Floats 0, 5, 10 and 15 (offsets 0, 20, 40, 60) are set to 1 and the other twelve to 0.
        /// The result is the identity matrix whether the 16-byte groups are read as rows or as
        /// columns.
        /// </summary>
        internal unsafe static void hkvMat4_setIdentity( hkvMat4* @this )
        {
            *( float* ) @this = 1.0f;
            *( float* ) ( ( nint ) @this + 16 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 32 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 48 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 4 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 20 ) = 1.0f;
            *( float* ) ( ( nint ) @this + 36 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 52 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 8 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 24 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 40 ) = 1.0f;
            *( float* ) ( ( nint ) @this + 56 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 12 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 28 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 44 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 60 ) = 1.0f;
        }
        /// <summary>
        /// bio() is called once, before the loop, and its value is written to all 16 floats at
        /// offsets 0 to 60 in steps of 4. The matrix therefore starts uniform, not as identity.
        /// </summary>
        internal unsafe static hkvMat4* hkvMat4_Construct( hkvMat4* @this )
        {
            int i = default;
            float f = default;
            f = bio();

            {
                var forEnd = 16;
                for ( i = 0; i < forEnd; i++ )
                    *( float* ) ( ( nint ) @this + i * 4 ) = f;
            }
            return @this;
        }
        /// <summary>
        /// The min corner is at offset 0 and the max corner at 12, each three floats. Both are
        /// default-constructed first, then hkvAlignedBBox_set overwrites them with vMin and vMax.
        /// </summary>
        internal unsafe static hkvAlignedBBox* hkvAlignedBBox_Construct( hkvAlignedBBox* @this, hkvVec3* vMin, hkvVec3* vMax )
        {
            hkvVec3_Construct( ( hkvVec3* ) @this );
            hkvVec3_Construct( ( hkvVec3* ) ( ( nint ) @this + 12 ) );
            hkvAlignedBBox_set( @this, vMin, vMax );
            return @this;
        }
        /// <summary>
        /// The uint mask is stored bit for bit in a signed int slot at offset 388, so 0xFFFFFFFF is
        /// stored as -1.
        /// </summary>
        internal unsafe static void VisParticleEffect_cl_SetLightMask( VisParticleEffect_cl* @this, uint uiLightMask )
        {
            *( int* ) ( ( nint ) @this + 388 ) = ( int ) uiLightMask;
        }
        /// <summary>
        /// The slot at 704 is a float, so the int tick count is converted on store: 5 becomes 5.0f.
        /// </summary>
        internal unsafe static void ClothEntity_cl_SetPhysicsTicks( ClothEntity_cl* @this, int iTicks )
        {
            *( float* ) ( ( nint ) @this + 704 ) = iTicks;
        }
        internal unsafe static void ClothEntity_cl_SetGravity( ClothEntity_cl* @this, float fGravity )
        {
            *( float* ) ( ( nint ) @this + 708 ) = fGravity;
        }
        /// <summary>
        /// The bool is widened to a 4-byte int, 1 or 0, at offset 712.
        /// </summary>
        internal unsafe static void ClothEntity_cl_SetSimulateWhenVisible( ClothEntity_cl* @this, [MarshalAs( UnmanagedType.U1 )] bool bStatus )
        {
            *( int* ) ( ( nint ) @this + 712 ) = bStatus ? 1 : 0;
        }
        /// <summary>
        /// The same tick value goes to offsets 720 and 716, so both counters start equal.
        /// </summary>
        internal unsafe static void ClothEntity_cl_SetInitialTickCount( ClothEntity_cl* @this, int iTicks )
        {
            *( int* ) ( ( nint ) @this + 720 ) = iTicks;
            *( int* ) ( ( nint ) @this + 716 ) = iTicks;
        }
        /// <summary>
        /// The cloth mesh smart pointer is embedded at offset 656; its raw pointer is returned
        /// without changing any reference count.
        /// </summary>
        internal unsafe static VClothMesh* ClothEntity_cl_GetClothMesh( ClothEntity_cl* @this )
        {
            VClothMesh* functionReturnValue = default;
            functionReturnValue = VClothMeshPtr_GetPtr( ( VClothMeshPtr* ) ( ( nint ) @this + 656 ) );
            return functionReturnValue;
        }
        /// <summary>
        /// Deleting-destructor shape: bun always runs, and the memory is freed only when bit 0 of c
        /// is set. The method returns this either way, so after a freeing call the returned pointer
        /// must not be dereferenced.
        /// </summary>
        internal unsafe static void* bum( fq* @this, uint c )
        {
            void* functionReturnValue = default;
            bun( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Treats the fq object as an lv reference holder whose pointer slot is at offset 0.
        /// </summary>
        internal unsafe static void bun( fq* @this )
        {
            buo( ( lv* ) @this );
        }
        /// <summary>
        /// Releases only a non-zero pointer and does not clear the slot, so it must run once per
        /// held reference.
        /// </summary>
        internal unsafe static void buo( lv* @this )
        {
            if ( *( int* ) @this != 0 )
                VRefTarget_Release( *( int* ) @this );
        }
        /// <summary>
        /// Reads the held ma pointer through buu. A null slot yields null; otherwise buv reads the
        /// entity pointer stored at offset 40 of that object.
        /// </summary>
        internal unsafe static VisBaseEntity_cl* buq( fq* @this )
        {
            VisBaseEntity_cl* functionReturnValue = default;
            ma* @object;
            @object = buu( ( lv* ) @this );
            if ( @object == null )
            {
                functionReturnValue = null;
            }
            else
            {
                functionReturnValue = buv( @object );
            }
            return functionReturnValue;
        }
        /// <summary>
        /// The first int of the smart pointer is the raw mesh address; it is returned as is, with
        /// no reference added.
        /// </summary>
        internal unsafe static VClothMesh* VClothMeshPtr_GetPtr( VClothMeshPtr* @this )
        {
            VClothMesh* functionReturnValue = default;
            functionReturnValue = ( VClothMesh* ) *( int* ) @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Writing 0 marks the slot empty, so later buw or buo calls see null and skip the Release.
        /// </summary>
        internal unsafe static lv* bus( lv* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        /// <summary>
        /// Assigns through buw and returns this so calls can be chained.
        /// </summary>
        internal unsafe static lv* but( lv* @this, ma* pPtr )
        {
            lv* functionReturnValue = default;
            buw( @this, pPtr );
            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static ma* buu( lv* @this )
        {
            ma* functionReturnValue = default;
            functionReturnValue = ( ma* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static VisBaseEntity_cl* buv( ma* @this )
        {
            VisBaseEntity_cl* functionReturnValue = default;
            functionReturnValue = ( VisBaseEntity_cl* ) *( int* ) ( ( nint ) @this + 40 );
            return functionReturnValue;
        }
        /// <summary>
        /// Assigning the pointer already held returns early, so the only reference to it is never
        /// released and then re-added. Otherwise the slot is updated first, the new object gains a
        /// reference, and only then is the old one released, so the slot never points at an object
        /// that has just been released.
        /// </summary>
        internal unsafe static void buw( lv* @this, ma* pPtr )
        {
            if ( unchecked( ( ma* ) *( int* ) @this == pPtr ) )
                return;
            ma* pDestroy;
            pDestroy = ( ma* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                VRefTarget_AddRef( ( VRefTarget* ) pPtr );

            if ( pDestroy != null )
                VRefTarget_Release( ( VRefTarget* ) pDestroy );
        }
        /// <summary>
        /// Layout: class-name pointer at 0, int at 4, three hkvVec3 at 8, 20 and 32, int at 44.
        /// Only the name pointer is stored, not a copy of the string, so the string must outlive
        /// the template. The vectors at 8 and 20 end up zero and the one at 32 ends up (1,1,1).
        /// </summary>
        internal unsafe static VisObject3DTemplate_cl* VisObject3DTemplate_cl_Construct( VisObject3DTemplate_cl* @this, sbyte* pszClassName )
        {
            hkvVec3_Construct( ( hkvVec3* ) ( ( nint ) @this + 8 ) );
            hkvVec3_Construct( ( hkvVec3* ) ( ( nint ) @this + 20 ) );
            hkvVec3_Construct( ( hkvVec3* ) ( ( nint ) @this + 32 ) );
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            *( int* ) @this = ( int ) pszClassName;
            *( int* ) ( ( nint ) @this + 44 ) = 0;
            hkvVec3_SetZero( ( hkvVec3* ) ( ( nint ) @this + 8 ) );
            hkvVec3_set( ( hkvVec3* ) ( ( nint ) @this + 32 ), 1.0f, 1.0f, 1.0f );
            hkvVec3_SetZero( ( hkvVec3* ) ( ( nint ) @this + 20 ) );
            return @this;
        }
        /// <summary>
        /// The body is empty, so calling it changes nothing.
        /// </summary>
        internal unsafe static void bvd( VisEntityTemplate_cl* @this, VisObject3D_cl* pObj )
        {
        }
        /// <summary>
        /// Flags are a 16-bit field at offset 24, and the result is 1 only when every bit of iMask
        /// is set. Example: flags 0b0101 with mask 0b0011 gives 0b0001, which differs from the
        /// mask, so the result is 0. A mask of 0 always gives 1.
        /// </summary>
        internal unsafe static int ManagedResource_GetResourceFlag( VManagedResource* @this, int iMask )
        {
            int functionReturnValue = default;
            if ( ( *( ushort* ) ( ( nint ) @this + 24 ) & iMask ) == iMask )
            {
                functionReturnValue = 1;
            }
            else
            {
                functionReturnValue = 0;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Tests only the lowest flag bit, value 1, through ManagedResource_GetResourceFlag.
        /// </summary>
        internal unsafe static int ManagedResource_IsFlag1Set( VManagedResource* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = ManagedResource_GetResourceFlag( @this, 1 );
            return functionReturnValue;
        }
        /// <summary>
        /// The whole pivot vertex is copied first. Then the two-float field at offset 24 gets the
        /// corner and the one at 16 gets the texture coordinate, so the pivot's values for those
        /// two fields are discarded.
        /// </summary>
        internal unsafe static void VBillboardVertex_t_Set( VBillboardStaticMesh.VBillboardVertex_t* @this, VBillboardStaticMesh.VBillboardVertex_t* pivot, float cornerX, float cornerY, float u, float v )
        {
            VBillboardVertex_t_Assign( @this, pivot );
            hkvVec2_set( ( hkvVec2* ) ( ( nint ) @this + 24 ), cornerX, cornerY );
            hkvVec2_set( ( hkvVec2* ) ( ( nint ) @this + 16 ), u, v );
        }
        /// <summary>
        /// Takes surface 0 of the mesh and passes it, with dbv's result for the instance and a 0,
        /// to dbw.
        /// </summary>
        internal unsafe static void bvn( VBillboardStaticMesh* @this, VBillboardGroupInstance* pInstance )
        {
            dbw( VBillboardStaticMesh_GetSurface( @this ), dbv( @this, pInstance ), 0 );
        }
        /// <summary>
        /// Always returns surface index 0; billboard meshes go through this single surface.
        /// </summary>
        internal unsafe static VisSurface_cl* VBillboardStaticMesh_GetSurface( VBillboardStaticMesh* @this )
        {
            VisSurface_cl* functionReturnValue = default;
            functionReturnValue = VBaseMesh_GetSurface( ( VBaseMesh* ) @this, 0 );
            return functionReturnValue;
        }
        /// <summary>
        /// The texture is assigned into the smart pointer at offset 32 of the mesh's surface 0, not
        /// into the instance. Any instance that resolves to the same static mesh sees the same
        /// texture.
        /// </summary>
        internal unsafe static void VBillboardGroupInstance_SetTexture( VBillboardGroupInstance* @this, VTextureObject* pTex )
        {
            VBillboardStaticMesh* mesh;
            mesh = ( VBillboardStaticMesh* ) GetStaticMesh( ( VisStaticMeshInstance_cl* ) @this );
            AssignTexturePtr( ( TextureSmartPtr* ) ( ( nint ) VBillboardStaticMesh_GetSurface( mesh ) + 32 ), pTex );
        }
        /// <summary>
        /// Finds the instance's static mesh and hands it, with the instance, to bvn.
        /// </summary>
        internal unsafe static void bvt( VBillboardGroupInstance* @this )
        {
            bvn( ( VBillboardStaticMesh* ) GetStaticMesh( ( VisStaticMeshInstance_cl* ) @this ), @this );
        }
        /// <summary>
        /// Stores the three vertex addresses, not copies, so the vectors must stay alive and in
        /// place while the triangle is used.
        /// </summary>
        internal unsafe static void VTriangle_SetPoints( VTriangle* @this, hkvVec3* p0, hkvVec3* p1, hkvVec3* p2 )
        {
            *( int* ) @this = ( int ) p0;
            *( int* ) ( ( nint ) @this + 4 ) = ( int ) p1;
            *( int* ) ( ( nint ) @this + 8 ) = ( int ) p2;
        }
        /// <summary>
        /// Writes this × rhs into c and leaves this unchanged. All rhs components are loaded into
        /// locals and the result is written to c only after every term is computed.
        /// </summary>
        internal unsafe static hkvVec3* hkvVec3_cross( hkvVec3* @this, hkvVec3* c, hkvVec3* rhs )
        {
            float x = default, y = default, z = default;
            hkvVec3* functionReturnValue = default;
            hkvVec3_assertFinite( @this );
            hkvVec3_assertFinite( rhs );
            // The local names are reversed: z holds rhs component 0, y component 1, and x
            // component 2. With that mapping, t_x = this.y*rhs.z - this.z*rhs.y, the usual cross
            // product. Example: (1,0,0) × (0,1,0) gives t_x = 0, t_y = 0, t_z = 1*1 - 0*0 = 1,
            // that is (0,0,1).
            z = *( float* ) rhs;
            y = *( float* ) ( ( nint ) rhs + 4 );
            x = *( float* ) ( ( nint ) rhs + 8 );
            float t_x;
            float t_y;
            float t_z;
            t_x = *( float* ) ( ( nint ) @this + 4 ) * x - *( float* ) ( ( nint ) @this + 8 ) * y;
            t_y = *( float* ) ( ( nint ) @this + 8 ) * z - *( float* ) @this * x;
            t_z = *( float* ) @this * y - *( float* ) ( ( nint ) @this + 4 ) * z;
            hkvVec3_Construct( c, t_x, t_y, t_z );
            functionReturnValue = c;
            return functionReturnValue;
        }
        /// <summary>
        /// Clears all three vertex pointers to null, unlike VTriangle_SetPoints, which fills them.
        /// </summary>
        internal unsafe static VTriangle* VTriangle_Construct( VTriangle* @this )
        {
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            *( int* ) @this = 0;
            return @this;
        }
        /// <summary>
        /// Transforms v as a point with an implied w of 1, so the floats at offsets 48, 52 and 56
        /// act as a translation. As in hkvVec3_cross, z, y and x hold v components 0, 1 and 2.
        /// Example: identity with 5 at offset 48 maps (1,2,3) to (6,2,3). Only the matrix is
        /// checked for finite values, not v.
        /// </summary>
        internal unsafe static hkvVec3* hkvMat4_transformPosition( hkvMat4* @this, hkvVec3* c, hkvVec3* v )
        {
            float x = default, y = default, z = default;
            hkvVec3* functionReturnValue = default;
            hkvMat4_assertFinite( @this );
            z = *( float* ) v;
            y = *( float* ) ( ( nint ) v + 4 );
            x = *( float* ) ( ( nint ) v + 8 );
            float t_x;
            float t_y;
            float t_z;
            t_x = *( float* ) @this * z + *( float* ) ( ( nint ) @this + 16 ) * y + *( float* ) ( ( nint ) @this + 32 ) * x + *( float* ) ( ( nint ) @this + 48 );
            t_y = *( float* ) ( ( nint ) @this + 4 ) * z + *( float* ) ( ( nint ) @this + 20 ) * y + *( float* ) ( ( nint ) @this + 36 ) * x + *( float* ) ( ( nint ) @this + 52 );
            t_z = *( float* ) ( ( nint ) @this + 8 ) * z + *( float* ) ( ( nint ) @this + 24 ) * y + *( float* ) ( ( nint ) @this + 40 ) * x + *( float* ) ( ( nint ) @this + 56 );
            hkvVec3_Construct( c, t_x, t_y, t_z );
            functionReturnValue = c;
            return functionReturnValue;
        }
        /// <summary>
        /// When t1 equals t2, the else branch returns t2, which has the same value.
        /// </summary>
        internal static int Min( int t1, int t2 )
        {
            int functionReturnValue = default;
            if ( t1 < t2 )
            {
                functionReturnValue = t1;
            }
            else
            {
                functionReturnValue = t2;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Only forwards to Min.
        /// </summary>
        internal static int GetMin( int t1, int t2 )
        {
            int functionReturnValue = default;
            functionReturnValue = Min( t1, t2 );
            return functionReturnValue;
        }
        /// <summary>
        /// Returns the address of the box embedded at offset 88, not a copy, so writes through the
        /// result change the mesh's stored bounds.
        /// </summary>
        internal unsafe static hkvAlignedBBox* VBaseMesh_GetBoundingBox( VBaseMesh* @this )
        {
            hkvAlignedBBox* functionReturnValue = default;
            functionReturnValue = ( hkvAlignedBBox* ) ( ( nint ) @this + 88 );
            return functionReturnValue;
        }
        internal unsafe static void hkvVec2_set( hkvVec2* @this, float _x, float _y )
        {
            *( float* ) @this = _x;
            *( float* ) ( ( nint ) @this + 4 ) = _y;
        }
        /// <summary>
        /// bio() is called separately for each of the two components.
        /// </summary>
        internal unsafe static hkvVec2* hkvVec2_Construct( hkvVec2* @this )
        {
            *( float* ) @this = bio();
            *( float* ) ( ( nint ) @this + 4 ) = bio();
            return @this;
        }
        /// <summary>
        /// The three flags are single bytes at consecutive offsets 736, 737 and 738.
        /// </summary>
        internal unsafe static void VGMesh_SetDoubleBuffering( VGMesh* @this, [MarshalAs( UnmanagedType.U1 )] bool bVerticesDoubleBuffered, [MarshalAs( UnmanagedType.U1 )] bool bIndicesDoubleBuffered, [MarshalAs( UnmanagedType.U1 )] bool bDoubleBufferingFromFile )
        {
            *( bool* ) ( ( nint ) @this + 736 ) = bVerticesDoubleBuffered;
            *( bool* ) ( ( nint ) @this + 737 ) = bIndicesDoubleBuffered;
            *( bool* ) ( ( nint ) @this + 738 ) = bDoubleBufferingFromFile;
        }
        /// <summary>
        /// Performs no initialization, so the triangle's fields keep whatever the memory already
        /// held.
        /// </summary>
        internal unsafe static EarClippingToStaticMesh.Triangle* EarClippingToStaticMesh_Triangle_Construct( EarClippingToStaticMesh.Triangle* @this )
        {
            return @this;
        }
        /// <summary>
        /// The static mesh smart pointer is embedded at offset 4388; the raw pointer is returned
        /// without adding a reference.
        /// </summary>
        internal unsafe static VisStaticMesh_cl* VCustomVolumeObject_GetStaticMesh( VCustomVolumeObject* @this )
        {
            VisStaticMesh_cl* functionReturnValue = default;
            functionReturnValue = VisStaticMeshPtr_GetPtr( ( VisStaticMeshPtr* ) ( ( nint ) @this + 4388 ) );
            return functionReturnValue;
        }
        /// <summary>
        /// Runs VisStaticMeshPtr_Destruct, then frees only when bit 0 of c is set, following the
        /// same deleting-destructor pattern as bum.
        /// </summary>
        internal unsafe static void* VisStaticMeshPtr_DeletingDestruct( VisStaticMeshPtr* @this, uint c )
        {
            void* functionReturnValue = default;
            VisStaticMeshPtr_Destruct( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Same deleting-destructor pattern, built on VCompiledTechniquePtr_Destruct.
        /// </summary>
        internal unsafe static void* VCompiledTechniquePtr_DeletingDestruct( VCompiledTechniquePtr* @this, uint c )
        {
            void* functionReturnValue = default;
            VCompiledTechniquePtr_Destruct( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Wraps forward around a closed polygon: index 4 with count 5 gives 0. A count of 0 makes
        /// the int modulo throw DivideByZeroException.
        /// </summary>
        internal static int GetNextIndex( int index, int count )
        {
            int functionReturnValue = default;
            functionReturnValue = ( index + 1 ) % count;
            return functionReturnValue;
        }
        /// <summary>
        /// The C# remainder keeps the sign of the dividend, so (0-1) % 5 is -1, and adding count
        /// gives 4, the last index. A count of 0 throws DivideByZeroException.
        /// </summary>
        internal static int GetPrevIndex( int index, int count )
        {
            int functionReturnValue = default;
            index = ( index - 1 ) % count;
            if ( index < 0 )
            {
                index = count + index;
            }
            functionReturnValue = index;
            return functionReturnValue;
        }
        /// <summary>
        /// Computes barycentric weights. The denominator is the signed doubled area of the
        /// triangle; alpha and beta are the signed doubled areas of the sub-triangles opposite tp1
        /// and tp2 divided by it; gamma is the remainder. Dividing by the signed area makes the
        /// test work for either winding. Because all three tests are strict, points on an edge or
        /// vertex count as outside, and a zero-area triangle always returns false.
        /// </summary>
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool IsPointInTriangle( hkvVec2* tp1, hkvVec2* tp2, hkvVec2* tp3, hkvVec2* p )
        {
            bool functionReturnValue = default;
            float denominator;
            denominator = ( *( float* ) tp2 - *( float* ) tp1 ) * ( *( float* ) ( ( nint ) tp3 + 4 ) - *( float* ) ( ( nint ) tp1 + 4 ) ) - ( *( float* ) tp3 - *( float* ) tp1 ) * ( *( float* ) ( ( nint ) tp2 + 4 ) - *( float* ) ( ( nint ) tp1 + 4 ) );
            if ( denominator != 0.0f )
            {
                float alpha, beta, gamma;
                // Example: triangle (0,0), (1,0), (0,1) and p = (0.25,0.25) give denominator 1,
                // alpha = 0.75*0.75 - (-0.25)*(-0.25) = 0.5, beta = 0.0625 + 0.1875 = 0.25 and
                // gamma = 0.25, all positive, so the point is inside.
                alpha = ( ( *( float* ) tp2 - *( float* ) p ) * ( *( float* ) ( ( nint ) tp3 + 4 ) - *( float* ) ( ( nint ) p + 4 ) ) - ( *( float* ) tp3 - *( float* ) p ) * ( *( float* ) ( ( nint ) tp2 + 4 ) - *( float* ) ( ( nint ) p + 4 ) ) ) / denominator;
                beta = ( ( *( float* ) tp3 - *( float* ) p ) * ( *( float* ) ( ( nint ) tp1 + 4 ) - *( float* ) ( ( nint ) p + 4 ) ) - ( *( float* ) tp1 - *( float* ) p ) * ( *( float* ) ( ( nint ) tp3 + 4 ) - *( float* ) ( ( nint ) p + 4 ) ) ) / denominator;
                gamma = 1.0f - alpha - beta;
                bool t_Inside;
                if ( alpha > 0.0f && beta > 0.0f && gamma > 0.0f )
                {
                    t_Inside = true;
                }
                else
                {
                    t_Inside = false;
                }
                functionReturnValue = t_Inside;
                return functionReturnValue;
            }
            else
            {
                functionReturnValue = false;
                return functionReturnValue;
            }
        }
        /// <summary>
        /// The body is empty and numNeededVertices is not used.
        /// </summary>
        internal unsafe static void bxi( EarClippingToVMeshFile* @this, int numNeededVertices )
        {
        }
        /// <summary>
        /// Zeroing the slot is required before any Set, which compares against and releases the
        /// stored value.
        /// </summary>
        internal unsafe static VCompiledTechniquePtr* VCompiledTechniquePtr_Construct( VCompiledTechniquePtr* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        /// <summary>
        /// Releases through VCompiledTechnique_Release, the same routine VCompiledTechniquePtr_Set
        /// uses for the old pointer. The slot is not cleared.
        /// </summary>
        internal unsafe static void VCompiledTechniquePtr_Destruct( VCompiledTechniquePtr* @this )
        {
            if ( *( int* ) @this != 0 )
                VCompiledTechnique_Release( *( int* ) @this );
        }
        /// <summary>
        /// Returns the raw technique pointer with no reference count change.
        /// </summary>
        internal unsafe static VCompiledTechnique* VCompiledTechniquePtr_GetPtr( VCompiledTechniquePtr* @this )
        {
            VCompiledTechnique* functionReturnValue = default;
            functionReturnValue = ( VCompiledTechnique* ) *( int* ) @this;
            return functionReturnValue;
        }
        /// <summary>
        /// The slot is zeroed before VCompiledEffectPtr_Set so that Set never compares against or
        /// releases leftover memory.
        /// </summary>
        internal unsafe static VCompiledEffectPtr* VCompiledEffectPtr_Construct( VCompiledEffectPtr* @this, VCompiledEffect* pPtr )
        {
            *( int* ) @this = 0;

            // assignment operator for referencing struct
            VCompiledEffectPtr_Set( @this, pPtr );
            return @this;
        }
        /// <summary>
        /// Reads the same slot as caw and returns the raw effect pointer without adding a
        /// reference.
        /// </summary>
        internal unsafe static VCompiledEffect* bxw( VCompiledEffectPtr* @this )
        {
            VCompiledEffect* functionReturnValue = default;
            functionReturnValue = ( VCompiledEffect* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static VisStaticMeshPtr* VisStaticMeshPtr_Construct( VisStaticMeshPtr* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        /// <summary>
        /// Releases through ManagedResource_Release, matching the AddRef and Release used by
        /// VisStaticMeshPtr_Set, and does not clear the slot.
        /// </summary>
        internal unsafe static void VisStaticMeshPtr_Destruct( VisStaticMeshPtr* @this )
        {
            if ( *( int* ) @this != 0 )
                ManagedResource_Release( *( int* ) @this );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static VisStaticMeshPtr* VisStaticMeshPtr_Assign( VisStaticMeshPtr* @this, VisStaticMesh_cl* pPtr )
        {
            VisStaticMeshPtr* functionReturnValue = default;

            // this class does not automatically initialize the internal reference to null -> you need 
            // to explicitly call the constructor for the allocated instance
            VisStaticMeshPtr_Set( @this, pPtr );
            // Returns this so the assignment can be chained.
            functionReturnValue = @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Reads the same slot as VisStaticMeshPtr_GetPtr; neither method adds a reference.
        /// </summary>
        internal unsafe static VisStaticMesh_cl* bya( VisStaticMeshPtr* @this )
        {
            VisStaticMesh_cl* functionReturnValue = default;
            functionReturnValue = ( VisStaticMesh_cl* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static VisStaticMesh_cl* VisStaticMeshPtr_GetPtr( VisStaticMeshPtr* @this )
        {
            VisStaticMesh_cl* functionReturnValue = default;
            functionReturnValue = ( VisStaticMesh_cl* ) *( int* ) @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Size and count are the same value: the int at offset 4 of the array header.
        /// </summary>
        internal unsafe static int Vec3Array_GetSize( Vec3Array* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = Vec3Array_GetCount( @this );
            return functionReturnValue;
        }
        internal unsafe static int EarClippingTriangleArray_GetSize( EarClippingTriangleArray* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = EarClippingTriangleArray_GetCount( @this );
            return functionReturnValue;
        }
        /// <summary>
        /// Returns the index of the new element, which equals the count before the append.
        /// </summary>
        internal unsafe static int EarClippingTriangleArray_PushBack( EarClippingTriangleArray* @this, EarClippingToStaticMesh.Triangle* newElement )
        {
            int functionReturnValue = default;
            functionReturnValue = EarClippingTriangleArray_Add( @this, newElement );
            return functionReturnValue;
        }
        internal unsafe static int BorderVertexArray_GetSize( BorderVertexArray* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = BorderVertexArray_GetCount( @this );
            return functionReturnValue;
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void VisStaticMeshPtr_Set( VisStaticMeshPtr* @this, VisStaticMesh_cl* pPtr )
        {
            // Assigning the mesh already held does nothing. Otherwise the slot takes the new
            // pointer first, the new mesh gets ManagedResource_AddRef, and the old one gets
            // ManagedResource_Release.
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            VisStaticMesh_cl* pDestroy;
            pDestroy = ( VisStaticMesh_cl* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                ManagedResource_AddRef( ( VManagedResource* ) pPtr );
            if ( pDestroy != null )
                ManagedResource_Release( ( VManagedResource* ) pDestroy );
        }
        /// <summary>
        /// Header layout: data pointer at 0, count at 4, an int at 8 that starts at 0, and grow
        /// step at 12. The count is set to iInitialSize before Vec3Array_Reserve runs with Max of
        /// the reserve and initial sizes. Example: (2, 5, 8) reserves for 5, constructs 5 vectors,
        /// and leaves count 5 with a grow step of 8.
        /// </summary>
        internal unsafe static Vec3Array* Vec3Array_Construct( Vec3Array* @this, uint iReserveElements, uint iInitialSize, uint iGrowByNumElements )
        {
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 4 ) = ( int ) iInitialSize;
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 12 ) = ( int ) iGrowByNumElements;
            Vec3Array_Reserve( @this, Max( ( int ) iReserveElements, ( int ) iInitialSize ) );
            // Elements are constructed only for a non-zero initial size, so a size of 0 leaves the
            // reserved buffer unconstructed.
            if ( iInitialSize > 0u )
                ConstructVec3Elements( *( int* ) @this, ( int ) iInitialSize );
            return @this;
        }
        internal unsafe static int Vec3Array_GetCount( Vec3Array* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 4 );
            return functionReturnValue;
        }
        /// <summary>
        /// Performs no bounds check here; range handling rests entirely on Vec3Array_ElementAt.
        /// </summary>
        internal unsafe static hkvVec3* Vec3Array_GetAt( Vec3Array* @this, int nIndex )
        {
            hkvVec3* functionReturnValue = default;
            functionReturnValue = Vec3Array_ElementAt( @this, nIndex );
            return functionReturnValue;
        }
        /// <summary>
        /// All four header ints are zero, so the array starts empty, with no buffer.
        /// </summary>
        internal unsafe static EarClippingTriangleArray* EarClippingTriangleArray_Construct( EarClippingTriangleArray* @this )
        {
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 12 ) = 0;
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            return @this;
        }
        internal unsafe static int EarClippingTriangleArray_GetCount( EarClippingTriangleArray* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 4 );
            return functionReturnValue;
        }
        /// <summary>
        /// Returns the raw buffer pointer, which is null until the first element is added.
        /// </summary>
        internal unsafe static EarClippingToStaticMesh.Triangle* EarClippingTriangleArray_GetData( EarClippingTriangleArray* @this )
        {
            EarClippingToStaticMesh.Triangle* functionReturnValue = default;
            functionReturnValue = ( EarClippingToStaticMesh.Triangle* ) *( int* ) @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Appends by writing at index count, the first slot past the end, through SetAtGrow.
        /// Example: with count 3 the element goes to index 3 and 3 is returned.
        /// </summary>
        internal unsafe static int EarClippingTriangleArray_Add( EarClippingTriangleArray* @this, EarClippingToStaticMesh.Triangle* newElement )
        {
            int functionReturnValue = default;
            int invalidElement;
            invalidElement = *( int* ) ( ( nint ) @this + 4 );
            EarClippingTriangleArray_SetAtGrow( @this, invalidElement, newElement );
            functionReturnValue = invalidElement;
            return functionReturnValue;
        }
        /// <summary>
        /// Uses the same header layout and reserve-then-construct order as Vec3Array_Construct, but
        /// constructs BorderVertex elements.
        /// </summary>
        internal unsafe static BorderVertexArray* BorderVertexArray_Construct( BorderVertexArray* @this, uint iReserveElements, uint iInitialSize, uint iGrowByNumElements )
        {
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 4 ) = ( int ) iInitialSize;
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 12 ) = ( int ) iGrowByNumElements;
            BorderVertexArray_Reserve( @this, Max( ( int ) iReserveElements, ( int ) iInitialSize ) );
            if ( iInitialSize > 0u )
                ConstructBorderVertexElements( *( int* ) @this, ( int ) iInitialSize );
            return @this;
        }
        internal unsafe static int BorderVertexArray_GetCount( BorderVertexArray* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 4 );
            return functionReturnValue;
        }
        /// <summary>
        /// Performs no bounds check here; range handling rests on BorderVertexArray_ElementAt.
        /// </summary>
        internal unsafe static BorderVertex* BorderVertexArray_GetAt( BorderVertexArray* @this, int nIndex )
        {
            BorderVertex* functionReturnValue = default;
            functionReturnValue = BorderVertexArray_ElementAt( @this, nIndex );
            return functionReturnValue;
        }
        /// <summary>
        /// Nothing is destructed; the loop only steps the pointer once per element, and a count of
        /// 0 skips the loop.
        /// </summary>
        internal unsafe static void DestructEarClippingTriangleElements( EarClippingToStaticMesh.Triangle* pElements, int nCount )
        {

            // Destructor for POD element is a no-op.
            while ( unchecked( ( nCount-- != 0 ) ) )
            {
                pElements++;
            }
        }
        internal unsafe static void DestructBorderVertexElements( BorderVertex* pElements, int nCount )
        {

            // Destructor for POD element is a no-op.
            while ( unchecked( ( nCount-- != 0 ) ) )
            {
                pElements++;
            }
        }
        /// <summary>
        /// Constructs only the two-float field at offset 4 and leaves the first 4 bytes as they
        /// were.
        /// </summary>
        internal unsafe static BorderVertex* BorderVertex_Construct( BorderVertex* @this )
        {
            hkvVec2_Construct( ( hkvVec2* ) ( ( nint ) @this + 4 ) );
            return @this;
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void VCompiledEffectPtr_Set( VCompiledEffectPtr* @this, VCompiledEffect* pPtr )
        {
            // Same assign pattern, but the reference counting goes through VRefCounter_AddRef and
            // VRefCounter_Release rather than the managed-resource calls.
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            VCompiledEffect* pDestroy;
            pDestroy = ( VCompiledEffect* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                VRefCounter_AddRef( ( VRefCounter* ) pPtr );
            if ( pDestroy != null )
                VRefCounter_Release( ( VRefCounter* ) pDestroy );
        }
        /// <summary>
        /// The vertex range lives at offsets 40 (start) and 44 (count); VBaseSubmesh_GetVertexRange
        /// reads the same two slots.
        /// </summary>
        internal unsafe static void VBaseSubmesh_SetVertexRange( VBaseSubmesh* @this, int iStart, int iNumVertices )
        {
            *( int* ) ( ( nint ) @this + 40 ) = iStart;
            *( int* ) ( ( nint ) @this + 44 ) = iNumVertices;
        }
        /// <summary>
        /// The index range uses offsets 32 (start) and 36 (count), just before the vertex range
        /// fields.
        /// </summary>
        internal unsafe static void VBaseSubmesh_SetIndexRange( VBaseSubmesh* @this, int iStart, int iNumIndices )
        {
            *( int* ) ( ( nint ) @this + 32 ) = iStart;
            *( int* ) ( ( nint ) @this + 36 ) = iNumIndices;
        }
        /// <summary>
        /// The enum value is truncated to one signed byte at offset 88.
        /// </summary>
        internal unsafe static void VisMeshBuffer_cl_SetPrimitiveType( VisMeshBuffer_cl* @this, VisMeshBuffer_cl.MB_PrimitiveType_e ePrimType )
        {
            *( sbyte* ) ( ( nint ) @this + 88 ) = ( sbyte ) ePrimType;
        }
        /// <summary>
        /// Setting both corners to zero gives a box of zero size at the origin.
        /// </summary>
        internal unsafe static void hkvAlignedBBox_setZero( hkvAlignedBBox* @this )
        {
            hkvVec3_SetZero( ( hkvVec3* ) @this );
            hkvVec3_SetZero( ( hkvVec3* ) ( ( nint ) @this + 12 ) );
        }
        /// <summary>
        /// The collision mesh slot is at offset 128 and the trace mesh slot at 132. Both go through
        /// IVCollisionMeshPtr_Assign, so reference counts are adjusted on replacement.
        /// </summary>
        internal unsafe static void VBaseMesh_SetCollisionMesh( VBaseMesh* @this, IVCollisionMesh* pCollMesh )
        {
            IVCollisionMeshPtr_Assign( ( IVCollisionMeshPtr* ) ( ( nint ) @this + 128 ), pCollMesh );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void IVCollisionMeshPtr_Set( IVCollisionMeshPtr* @this, IVCollisionMesh* pPtr )
        {
            // Collision meshes are counted as managed resources, with ManagedResource_AddRef on
            // the new one and ManagedResource_Release on the old.
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            IVCollisionMesh* pDestroy;
            pDestroy = ( IVCollisionMesh* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                ManagedResource_AddRef( ( VManagedResource* ) pPtr );
            if ( pDestroy != null )
                ManagedResource_Release( ( VManagedResource* ) pDestroy );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static IVCollisionMeshPtr* IVCollisionMeshPtr_Assign( IVCollisionMeshPtr* @this, IVCollisionMesh* pPtr )
        {
            IVCollisionMeshPtr_Set( @this, pPtr );
            return @this;
        }
        internal unsafe static void VBaseMesh_SetTraceMesh( VBaseMesh* @this, IVCollisionMesh* pTraceMesh )
        {
            IVCollisionMeshPtr_Assign( ( IVCollisionMeshPtr* ) ( ( nint ) @this + 132 ), pTraceMesh );
        }
        /// <summary>
        /// Writes through both output pointers without a null check, so both must point to valid
        /// ints.
        /// </summary>
        internal unsafe static void VBaseSubmesh_GetVertexRange( VBaseSubmesh* @this, int* iStart, int* iNumVertices )
        {
            *iStart = *( int* ) ( ( nint ) @this + 40 );
            *iNumVertices = *( int* ) ( ( nint ) @this + 44 );
        }
        /// <summary>
        /// Stores bzx()'s result as a float at offset 28, then calls brw with 1.
        /// </summary>
        internal unsafe static void bzu( VManagedResource* @this )
        {
            *( float* ) ( ( nint ) @this + 28 ) = bzx();
            brw( @this, 1 );
        }
        /// <summary>
        /// Clears the masked bits of the 16-bit flags. Example: flags 0b0111 with mask 0b0010 gives
        /// 0b0101. The value is read as ushort and written as short, which keeps the same 16-bit
        /// pattern.
        /// </summary>
        internal unsafe static void ManagedResource_RemoveResourceFlag( VManagedResource* @this, int iMask )
        {
            *( short* ) ( ( nint ) @this + 24 ) = ( short ) ( *( ushort* ) ( ( nint ) @this + 24 ) & ~iMask );
        }
        /// <summary>
        /// The surface pointer at 28 is stored raw, with no reference counting, and the material
        /// index is truncated to 16 bits at offset 54.
        /// </summary>
        internal unsafe static void VBaseSubmesh_SetSurface( VBaseSubmesh* @this, VisSurface_cl* pSurface, int iMaterialIndex )
        {
            *( int* ) ( ( nint ) @this + 28 ) = ( int ) pSurface;
            *( short* ) ( ( nint ) @this + 54 ) = ( short ) iMaterialIndex;
        }
        internal unsafe static hkvVec2* hkvVec2_Construct( hkvVec2* @this, float _x, float _y )
        {
            *( float* ) @this = _x;
            *( float* ) ( ( nint ) @this + 4 ) = _y;
            return @this;
        }
        /// <summary>
        /// Returns 1 when the 16-bit counter at offset 26 is non-zero, otherwise 0.
        /// </summary>
        internal unsafe static int bzz( VManagedResource* @this )
        {
            int functionReturnValue = default;
            if ( *( ushort* ) ( ( nint ) @this + 26 ) > 0 )
            {
                functionReturnValue = 1;
            }
            else
            {
                functionReturnValue = 0;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Returns 1 only when flag 256 (bit 8) is set and bzz reports 0 for the counter at offset
        /// 26.
        /// </summary>
        internal unsafe static int caa( VManagedResource* @this )
        {
            int functionReturnValue = default;
            if ( ManagedResource_GetResourceFlag( @this, 256 ) != 0 && bzz( @this ) == 0 )
            {
                functionReturnValue = 1;
            }
            else
            {
                functionReturnValue = 0;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Passes bia's result for the vector to bhz and returns that float.
        /// </summary>
        internal unsafe static float cac( hkvVec3* @this )
        {
            float functionReturnValue = default;
            functionReturnValue = bhz( bia( @this ) );
            return functionReturnValue;
        }
        /// <summary>
        /// Returns the int at offset 20 of the collision mesh base object.
        /// </summary>
        internal unsafe static int cad( VSimpleCollisionMeshBase* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 20 );
            return functionReturnValue;
        }
        internal unsafe static int IVCollisionMesh_GetTriangleCount( IVCollisionMesh* @this )
        {
            int functionReturnValue = default;
            // Follows the object pointer at offset 76 and divides its count by 3 with integer
            // division, treating the count as three entries per triangle. Example: 10 gives 3.
            functionReturnValue = cad( ( VSimpleCollisionMeshBase* ) *( int* ) ( ( nint ) @this + 76 ) ) / 3;
            return functionReturnValue;
        }
        /// <summary>
        /// Moves the min corner down and the max corner up by the same vector. Negative components
        /// shrink the box.
        /// </summary>
        internal unsafe static void hkvAlignedBBox_addBoundary( hkvAlignedBBox* @this, hkvVec3* vChangeXYZ )
        {
            hkvAlignedBBox_assertValid( @this );
            hkvVec3_sub( ( hkvVec3* ) @this, vChangeXYZ );
            hkvVec3_add( ( hkvVec3* ) ( ( nint ) @this + 12 ), vChangeXYZ );
        }
        /// <summary>
        /// Grows the box component by component, lowering min and raising max where v lies outside.
        /// A point already inside leaves it unchanged.
        /// </summary>
        internal unsafe static void hkvAlignedBBox_expandToInclude( hkvAlignedBBox* @this, hkvVec3* v )
        {
            hkvAlignedBBox_assertValid( @this );
            hkvVec3_setMin( ( hkvVec3* ) @this, v );
            hkvVec3_setMax( ( hkvVec3* ) ( ( nint ) @this + 12 ), v );
        }
        /// <summary>
        /// Byte 2 is red, byte 1 green and byte 0 blue; byte 3 is not touched. In an unchecked
        /// context only the low 8 bits are kept, so 300 is stored as 44.
        /// </summary>
        internal unsafe static void VColorRef_SetRGB( VColorRef* @this, uint red, uint green, uint blue )
        {
            *( sbyte* ) ( ( nint ) @this + 2 ) = ( sbyte ) red;
            *( sbyte* ) ( ( nint ) @this + 1 ) = ( sbyte ) green;
            *( sbyte* ) @this = ( sbyte ) blue;
        }
        /// <summary>
        /// The factor is pi/180, so 180 degrees gives about 3.14159.
        /// </summary>
        internal static float VMath_DegToRad( float f )
        {
            float functionReturnValue = default;
            functionReturnValue = 0.017453292f * f;
            return functionReturnValue;
        }
        /// <summary>
        /// Converts all three angles from degrees to radians before delegating, and returns this
        /// for chaining.
        /// </summary>
        internal unsafe static hkvMat3* hkvMat3_setFromEulerAngles( hkvMat3* @this, float fRotation1, float fRotation2, float fRotation3, hkvEulerMode.Enum EulerMode )
        {
            hkvMat3_setFromEulerAnglesRad( @this, VMath_DegToRad( fRotation1 ), VMath_DegToRad( fRotation2 ), VMath_DegToRad( fRotation3 ), EulerMode );
            hkvMat3* functionReturnValue = default;
            functionReturnValue = @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Compares the raw int at offset 0 with the enum's numeric value.
        /// </summary>
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool hkvResult_Equals( hkvResult* @this, hkvResultEnum e )
        {
            bool functionReturnValue = default;
            if ( *( int* ) @this == ( int ) e )
            {
                functionReturnValue = true;
            }
            else
            {
                functionReturnValue = false;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// This overload writes nothing, so all 16 floats keep their previous contents, unlike the
        /// bio()-filling overload.
        /// </summary>
        internal unsafe static hkvMat4* hkvMat4_Construct( hkvMat4* @this, hkvInit_None init )
        {
            return @this;
        }
        /// <summary>
        /// The pass count is the first int of the array.
        /// </summary>
        internal unsafe static int CompiledShaderPassArray_GetLength( CompiledShaderPassArray* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) @this;
            return functionReturnValue;
        }
        /// <summary>
        /// The shader pass array is embedded at offset 20 of the technique; the index is passed on
        /// unchecked.
        /// </summary>
        internal unsafe static VCompiledShaderPass* CompiledTechnique_GetShader( VCompiledTechnique* @this, int iIndex )
        {
            VCompiledShaderPass* functionReturnValue = default;
            functionReturnValue = CompiledShaderPassArray_GetAt( ( CompiledShaderPassArray* ) ( ( nint ) @this + 20 ), iIndex );
            return functionReturnValue;
        }
        /// <summary>
        /// Reinterprets the int at offset 192 as an unsigned value.
        /// </summary>
        internal unsafe static uint cas( VCompiledShaderPass* @this )
        {
            uint functionReturnValue = default;
            functionReturnValue = ( uint ) ( *( int* ) ( ( nint ) @this + 192 ) );
            return functionReturnValue;
        }
        /// <summary>
        /// Returns the int stored at offset 116 of the mesh buffer.
        /// </summary>
        internal unsafe static int cat( VisMeshBuffer_cl* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 116 );
            return functionReturnValue;
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void VCompiledTechniquePtr_Set( VCompiledTechniquePtr* @this, VCompiledTechnique* pPtr )
        {
            // The new technique gains a reference through VRefCounter_AddRef, while the old one is
            // released through VCompiledTechnique_Release, the same release routine Destruct uses.
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            VCompiledTechnique* pDestroy;
            pDestroy = ( VCompiledTechnique* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                VRefCounter_AddRef( ( VRefCounter* ) pPtr );
            if ( pDestroy != null )
                VCompiledTechnique_Release( pDestroy );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static VCompiledTechniquePtr* VCompiledTechniquePtr_Assign( VCompiledTechniquePtr* @this, VCompiledTechnique* pPtr )
        {
            VCompiledTechniquePtr_Set( @this, pPtr );
            return @this;
        }
        internal unsafe static VCompiledEffect* caw( VCompiledEffectPtr* @this )
        {
            VCompiledEffect* functionReturnValue = default;
            functionReturnValue = ( VCompiledEffect* ) *( int* ) @this;
            return functionReturnValue;
        }
        /// <summary>
        /// Returns whatever InterlockedDecrement returns for the shared counter.
        /// </summary>
        internal unsafe static int VInterlockedManip_Decrement( int* i32 )
        {
            int functionReturnValue = default;
            functionReturnValue = InterlockedDecrement( i32 );
            return functionReturnValue;
        }
        /// <summary>
        /// Releases through VRefCounter_Release without clearing the slot.
        /// </summary>
        internal unsafe static void VCompiledEffectPtr_Destruct( VCompiledEffectPtr* @this )
        {
            if ( *( int* ) @this != 0 )
                VRefCounter_Release( *( int* ) @this );
        }
        /// <summary>
        /// Each channel is a 4-byte texture smart pointer at offset 4*iChannel, so channel 2 is at
        /// offset 8. An empty channel yields 0; otherwise bdz of the texture is returned.
        /// </summary>
        internal unsafe static int cbc( LightmapPageTweakInfo* @this, int iChannel )
        {
            int functionReturnValue = default;
            if ( TextureSmartPtr_GetPointer( ( TextureSmartPtr* ) ( ( nint ) @this + iChannel * 4 ) ) == null )
            {
                functionReturnValue = 0;
            }
            else
            {
                functionReturnValue = bdz( TextureSmartPtr_Dereference( ( TextureSmartPtr* ) ( ( nint ) @this + iChannel * 4 ) ) );
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Same channel lookup as cbc, but the value comes from bdy.
        /// </summary>
        internal unsafe static int cbd( LightmapPageTweakInfo* @this, int iChannel )
        {
            int functionReturnValue = default;
            if ( TextureSmartPtr_GetPointer( ( TextureSmartPtr* ) ( ( nint ) @this + iChannel * 4 ) ) == null )
            {
                functionReturnValue = 0;
            }
            else
            {
                functionReturnValue = bdy( TextureSmartPtr_Dereference( ( TextureSmartPtr* ) ( ( nint ) @this + iChannel * 4 ) ) );
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Clears three buffer pointers at 0, 4 and 8, the int at 16 and the bytes at 12 and 13, so
        /// FreeData has nothing to free on a fresh object.
        /// </summary>
        internal unsafe static LightGridTweakInfo* LightGridTweakInfo_Construct( LightGridTweakInfo* @this )
        {
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 16 ) = 0;
            *( sbyte* ) ( ( nint ) @this + 13 ) = 0;
            *( sbyte* ) ( ( nint ) @this + 12 ) = 0;
            return @this;
        }
        internal unsafe static void LightGridTweakInfo_Destruct( LightGridTweakInfo* @this )
        {
            LightGridTweakInfo_FreeData( @this );
        }
        /// <summary>
        /// Each non-null buffer is freed with DeleteArray and its slot is set to 0, so a later
        /// FreeData or Destruct does not free it again. The int at 16 is reset to 0.
        /// </summary>
        internal unsafe static void LightGridTweakInfo_FreeData( LightGridTweakInfo* @this )
        {
            if ( *( int* ) @this != 0 )
            {
                DeleteArray( *( int* ) @this );
                *( int* ) @this = 0;
            }
            if ( *( int* ) ( ( nint ) @this + 4 ) != 0 )
            {
                DeleteArray( *( int* ) ( ( nint ) @this + 4 ) );
                *( int* ) ( ( nint ) @this + 4 ) = 0;
            }
            if ( *( int* ) ( ( nint ) @this + 8 ) != 0 )
            {
                DeleteArray( *( int* ) ( ( nint ) @this + 8 ) );
                *( int* ) ( ( nint ) @this + 8 ) = 0;
            }
            *( int* ) ( ( nint ) @this + 16 ) = 0;
        }
        /// <summary>
        /// Passes the listener to dek as a callback handler.
        /// </summary>
        internal unsafe static void cbk( LightmapSceneListener* @this )
        {
            dek( ( IVisCallbackHandler_cl* ) @this );
        }
        /// <summary>
        /// Frees the three buffers through Destruct, then frees the object only when bit 0 of c is
        /// set.
        /// </summary>
        internal unsafe static void* LightGridTweakInfo_DeletingDestruct( LightGridTweakInfo* @this, uint c )
        {
            void* functionReturnValue = default;
            LightGridTweakInfo_Destruct( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static void LightmapPageTweakInfo_UpdateTextures( LightmapPageTweakInfo* @this, byte* pDestBuffer )
        {

            // update only lightmap pages with changed data
            int i = 0;
            // Covers channels 0 to 3, each a smart pointer at offset 4*i. The index advances on
            // both paths, so a skipped channel does not stop the loop.
            while ( unchecked( ( i < 4 ) ) )
            {
                if ( !cbu( @this, i, pDestBuffer, true ) )
                {
                    i++;
                    continue;
                }

                // reset flag; must not reset the file path
                ddv( TextureSmartPtr_Dereference( ( TextureSmartPtr* ) ( ( nint ) @this + i * 4 ) ), 0, 0, 0, 0, 0, -1, pDestBuffer, 1, 0 );
                i++;
            }
        }
        /// <summary>
        /// Returns 0 for every callback and does nothing with its arguments.
        /// </summary>
        internal unsafe static long cbz( IVisCallbackHandler_cl* @this, VCallback* pCallback )
        {
            long functionReturnValue = default;
            functionReturnValue = 0L;
            return functionReturnValue;
        }
        /// <summary>
        /// Returns ddo's result with a fixed argument of 0.
        /// </summary>
        internal unsafe static int cca( VLightGrid_cl* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = ddo( @this, 0 );
            return functionReturnValue;
        }
        /// <summary>
        /// Stores the stream pointer in the first slot; nothing here closes or takes a reference to
        /// the stream.
        /// </summary>
        internal unsafe static ScopedFileOutStream* ScopedFileOutStream_Construct( ScopedFileOutStream* @this, IVFileOutStream* pStream )
        {
            *( int* ) @this = ( int ) pStream;

            // destructor assures that the file is closed as soon as this object is destroyed.
            return @this;
        }
        internal unsafe static IVFileOutStream* ScopedFileOutStream_GetPtr( ScopedFileOutStream* @this )
        {
            IVFileOutStream* functionReturnValue = default;
            functionReturnValue = ( IVFileOutStream* ) *( int* ) @this;
            return functionReturnValue;
        }
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool hkvResult_NotEquals( hkvResult* @this, hkvResultEnum e )
        {
            bool functionReturnValue = default;
            if ( *( int* ) @this != ( int ) e )
            {
                functionReturnValue = true;
            }
            else
            {
                functionReturnValue = false;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// The two leading bytes are cleared; NativePathResult places its path string right after
        /// them.
        /// </summary>
        internal unsafe static VFileAccessManager.PathResult* PathResult_Construct( VFileAccessManager.PathResult* @this )
        {
            *( sbyte* ) @this = 0;
            *( sbyte* ) ( ( nint ) @this + 1 ) = 0;
            return @this;
        }
        internal unsafe static PathString* ConstructPathString( PathString* @this )
        {
            InitPathString( @this );
            PathString* functionReturnValue = default;
            functionReturnValue = @this;
            return functionReturnValue;
        }
        /// <summary>
        /// The path string starts at offset 2, right after the two bytes that PathResult_Construct
        /// clears.
        /// </summary>
        internal unsafe static VFileAccessManager.NativePathResult* NativePathResult_Construct( VFileAccessManager.NativePathResult* @this )
        {
            PathResult_Construct( ( VFileAccessManager.PathResult* ) @this );
            ConstructPathString( ( PathString* ) ( ( nint ) @this + 2 ) );
            return @this;
        }
        /// <summary>
        /// Writes lhs × rhs, as a position with translation, into this and returns it; the argument
        /// order of hkvMat4_transformPosition differs from this signature.
        /// </summary>
        internal unsafe static hkvVec3* hkvMat4_MultiplyVec3( hkvVec3* @this, hkvMat4* lhs, hkvVec3* rhs )
        {
            hkvVec3* functionReturnValue = default;
            hkvMat4_transformPosition( lhs, @this, rhs );
            functionReturnValue = @this;
            return functionReturnValue;
        }

        /// <summary>
        /// All 16 floats, offsets 0 to 60, are set to 0.
        /// </summary>
        internal unsafe static void hkvMat4_setZero( hkvMat4* @this )
        {
            *( float* ) @this = 0.0f;
            *( float* ) ( ( nint ) @this + 4 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 8 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 12 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 16 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 20 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 24 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 28 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 32 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 36 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 40 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 44 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 48 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 52 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 56 ) = 0.0f;
            *( float* ) ( ( nint ) @this + 60 ) = 0.0f;
        }
        /// <summary>
        /// The first 4 bytes are cleared and byte 3 is then set to 127, so the bytes are 0, 0, 0,
        /// 127.
        /// </summary>
        internal unsafe static VColorExpRef* VColorExpRef_Construct( VColorExpRef* @this )
        {
            *( int* ) @this = 0;
            *( sbyte* ) ( ( nint ) @this + 3 ) = 127;
            return @this;
        }
        /// <summary>
        /// Dereferencing passes a copy of the color to ddy, which is given vDest for its output.
        /// </summary>
        internal unsafe static void ccq( VColorExpRef* @this, hkvVec3* vDest )
        {
            ddy( *@this, vDest );
        }
        internal unsafe static TextureSmartPtr* TextureSmartPtr_Construct( TextureSmartPtr* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        /// <summary>
        /// Releases a non-zero texture through ManagedResource_Release and leaves the slot
        /// unchanged.
        /// </summary>
        internal unsafe static void TextureSmartPtr_Destruct( TextureSmartPtr* @this )
        {
            if ( *( int* ) @this != 0 )
                ManagedResource_Release( *( int* ) @this );
        }
        /// <summary>
        /// Returns the raw light grid pointer from the first slot with no reference count change.
        /// </summary>
        internal unsafe static VLightGrid_cl* LightGridSmartPtr_GetPointer( LightGridSmartPtr* @this )
        {
            VLightGrid_cl* functionReturnValue = default;
            functionReturnValue = ( VLightGrid_cl* ) *( int* ) @this;
            return functionReturnValue;
        }
    }
}
