using System;
using System.Runtime.InteropServices;
using FS;
using alien;
using VisionManaged;

namespace FS
{
    internal partial class Module1
    {
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool btm( hkvVec3* lhs, hkvVec3* rhs )
        {
            bool functionReturnValue = default;
            functionReturnValue = btl( lhs, rhs );
            return functionReturnValue;
        }
        internal unsafe static void btn( VPList* @this )
        {
            dao( @this, 0 );
        }
        internal unsafe static void bto( it* @this )
        {
            btn( ( VPList* ) @this );
        }

        internal unsafe static void btq( hs* @this )
        {
            btp( ( it* ) @this );
        }
        internal unsafe static int btr( VPList* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 16 );
            return functionReturnValue;
        }
        internal unsafe static int bts( it* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = btr( ( VPList* ) @this );
            return functionReturnValue;
        }
        internal unsafe static void btt( it* @this, iu* ptr )
        {
            dap( ( VPList* ) @this, ( void* ) ptr );
        }
        internal unsafe static void btv( void* ptr )
        {
            VBaseDealloc( ptr );
        }
        internal unsafe static iu** buc( it* @this, int i )
        {
            iu** functionReturnValue = default;
            functionReturnValue = ( iu** ) bub( ( VPList* ) @this, i );
            return functionReturnValue;
        }

        internal unsafe static void bue( hkvMat4* @this )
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
        internal unsafe static hkvMat4* bhh( hkvMat4* @this )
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
        internal unsafe static hkvAlignedBBox* bgi( hkvAlignedBBox* @this, hkvVec3* vMin, hkvVec3* vMax )
        {
            ben( ( hkvVec3* ) @this );
            ben( ( hkvVec3* ) ( ( nint ) @this + 12 ) );
            buf( @this, vMin, vMax );
            return @this;
        }
        internal unsafe static void bug( VisParticleEffect_cl* @this, uint uiLightMask )
        {
            *( int* ) ( ( nint ) @this + 388 ) = ( int ) uiLightMask;
        }
        internal unsafe static void buh( ClothEntity_cl* @this, int iTicks )
        {
            *( float* ) ( ( nint ) @this + 704 ) = iTicks;
        }
        internal unsafe static void bui( ClothEntity_cl* @this, float fGravity )
        {
            *( float* ) ( ( nint ) @this + 708 ) = fGravity;
        }
        internal unsafe static void buj( ClothEntity_cl* @this, [MarshalAs( UnmanagedType.U1 )] bool bStatus )
        {
            *( int* ) ( ( nint ) @this + 712 ) = bStatus ? 1 : 0;
        }
        internal unsafe static void buk( ClothEntity_cl* @this, int iTicks )
        {
            *( int* ) ( ( nint ) @this + 720 ) = iTicks;
            *( int* ) ( ( nint ) @this + 716 ) = iTicks;
        }
        internal unsafe static VClothMesh* bul( ClothEntity_cl* @this )
        {
            VClothMesh* functionReturnValue = default;
            functionReturnValue = bur( ( md* ) ( ( nint ) @this + 656 ) );
            return functionReturnValue;
        }
        internal unsafe static void* bum( fq* @this, uint c )
        {
            void* functionReturnValue = default;
            bun( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static void bun( fq* @this )
        {
            buo( ( lv* ) @this );
        }
        internal unsafe static void buo( lv* @this )
        {
            if ( *( int* ) @this != 0 )
                dau( *( int* ) @this );
        }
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
        internal unsafe static VClothMesh* bur( md* @this )
        {
            VClothMesh* functionReturnValue = default;
            functionReturnValue = ( VClothMesh* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static lv* bus( lv* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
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
        internal unsafe static void buw( lv* @this, ma* pPtr )
        {
            if ( unchecked( ( ma* ) *( int* ) @this == pPtr ) )
                return;
            ma* pDestroy;
            pDestroy = ( ma* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                dat( ( VRefTarget* ) pPtr );

            if ( pDestroy != null )
                dau( ( VRefTarget* ) pDestroy );
        }
        internal unsafe static VisObject3DTemplate_cl* bva( VisObject3DTemplate_cl* @this, sbyte* pszClassName )
        {
            ben( ( hkvVec3* ) ( ( nint ) @this + 8 ) );
            ben( ( hkvVec3* ) ( ( nint ) @this + 20 ) );
            ben( ( hkvVec3* ) ( ( nint ) @this + 32 ) );
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            *( int* ) @this = ( int ) pszClassName;
            *( int* ) ( ( nint ) @this + 44 ) = 0;
            bgo( ( hkvVec3* ) ( ( nint ) @this + 8 ) );
            bgy( ( hkvVec3* ) ( ( nint ) @this + 32 ), 1.0f, 1.0f, 1.0f );
            bgo( ( hkvVec3* ) ( ( nint ) @this + 20 ) );
            return @this;
        }
        internal unsafe static void bvd( VisEntityTemplate_cl* @this, VisObject3D_cl* pObj )
        {
        }
        internal unsafe static int bvg( VManagedResource* @this, int iMask )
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
        internal unsafe static int bvh( VManagedResource* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = bvg( @this, 1 );
            return functionReturnValue;
        }
        internal unsafe static void bvm( VBillboardStaticMesh.VBillboardVertex_t* @this, VBillboardStaticMesh.VBillboardVertex_t* pivot, float cornerX, float cornerY, float u, float v )
        {
            bvp( @this, pivot );
            bwp( ( hkvVec2* ) ( ( nint ) @this + 24 ), cornerX, cornerY );
            bwp( ( hkvVec2* ) ( ( nint ) @this + 16 ), u, v );
        }
        internal unsafe static void bvn( VBillboardStaticMesh* @this, VBillboardGroupInstance* pInstance )
        {
            dbw( bvo( @this ), dbv( @this, pInstance ), 0 );
        }
        internal unsafe static VisSurface_cl* bvo( VBillboardStaticMesh* @this )
        {
            VisSurface_cl* functionReturnValue = default;
            functionReturnValue = bwo( ( VBaseMesh* ) @this, 0 );
            return functionReturnValue;
        }
        internal unsafe static void bvs( VBillboardGroupInstance* @this, VTextureObject* pTex )
        {
            VBillboardStaticMesh* mesh;
            mesh = ( VBillboardStaticMesh* ) bta( ( VisStaticMeshInstance_cl* ) @this );
            brf( ( gy* ) ( ( nint ) bvo( mesh ) + 32 ), pTex );
        }
        internal unsafe static void bvt( VBillboardGroupInstance* @this )
        {
            bvn( ( VBillboardStaticMesh* ) bta( ( VisStaticMeshInstance_cl* ) @this ), @this );
        }
        internal unsafe static void bvy( VTriangle* @this, hkvVec3* p0, hkvVec3* p1, hkvVec3* p2 )
        {
            *( int* ) @this = ( int ) p0;
            *( int* ) ( ( nint ) @this + 4 ) = ( int ) p1;
            *( int* ) ( ( nint ) @this + 8 ) = ( int ) p2;
        }
        internal unsafe static hkvVec3* bvz( hkvVec3* @this, hkvVec3* c, hkvVec3* rhs )
        {
            float x = default, y = default, z = default;
            hkvVec3* functionReturnValue = default;
            bii( @this );
            bii( rhs );
            z = *( float* ) rhs;
            y = *( float* ) ( ( nint ) rhs + 4 );
            x = *( float* ) ( ( nint ) rhs + 8 );
            float t_x;
            float t_y;
            float t_z;
            t_x = *( float* ) ( ( nint ) @this + 4 ) * x - *( float* ) ( ( nint ) @this + 8 ) * y;
            t_y = *( float* ) ( ( nint ) @this + 8 ) * z - *( float* ) @this * x;
            t_z = *( float* ) @this * y - *( float* ) ( ( nint ) @this + 4 ) * z;
            ben( c, t_x, t_y, t_z );
            functionReturnValue = c;
            return functionReturnValue;
        }
        internal unsafe static VTriangle* bwa( VTriangle* @this )
        {
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            *( int* ) @this = 0;
            return @this;
        }
        internal unsafe static hkvVec3* bwd( hkvMat4* @this, hkvVec3* c, hkvVec3* v )
        {
            float x = default, y = default, z = default;
            hkvVec3* functionReturnValue = default;
            bwk( @this );
            z = *( float* ) v;
            y = *( float* ) ( ( nint ) v + 4 );
            x = *( float* ) ( ( nint ) v + 8 );
            float t_x;
            float t_y;
            float t_z;
            t_x = *( float* ) @this * z + *( float* ) ( ( nint ) @this + 16 ) * y + *( float* ) ( ( nint ) @this + 32 ) * x + *( float* ) ( ( nint ) @this + 48 );
            t_y = *( float* ) ( ( nint ) @this + 4 ) * z + *( float* ) ( ( nint ) @this + 20 ) * y + *( float* ) ( ( nint ) @this + 36 ) * x + *( float* ) ( ( nint ) @this + 52 );
            t_z = *( float* ) ( ( nint ) @this + 8 ) * z + *( float* ) ( ( nint ) @this + 24 ) * y + *( float* ) ( ( nint ) @this + 40 ) * x + *( float* ) ( ( nint ) @this + 56 );
            ben( c, t_x, t_y, t_z );
            functionReturnValue = c;
            return functionReturnValue;
        }
        internal static int bwg( int t1, int t2 )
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
        internal static int bwh( int t1, int t2 )
        {
            int functionReturnValue = default;
            functionReturnValue = bwg( t1, t2 );
            return functionReturnValue;
        }
        internal unsafe static hkvAlignedBBox* bwj( VBaseMesh* @this )
        {
            hkvAlignedBBox* functionReturnValue = default;
            functionReturnValue = ( hkvAlignedBBox* ) ( ( nint ) @this + 88 );
            return functionReturnValue;
        }
        internal unsafe static void bwp( hkvVec2* @this, float _x, float _y )
        {
            *( float* ) @this = _x;
            *( float* ) ( ( nint ) @this + 4 ) = _y;
        }
        internal unsafe static hkvVec2* bim( hkvVec2* @this )
        {
            *( float* ) @this = bio();
            *( float* ) ( ( nint ) @this + 4 ) = bio();
            return @this;
        }
        internal unsafe static void bwr( VGMesh* @this, [MarshalAs( UnmanagedType.U1 )] bool bVerticesDoubleBuffered, [MarshalAs( UnmanagedType.U1 )] bool bIndicesDoubleBuffered, [MarshalAs( UnmanagedType.U1 )] bool bDoubleBufferingFromFile )
        {
            *( bool* ) ( ( nint ) @this + 736 ) = bVerticesDoubleBuffered;
            *( bool* ) ( ( nint ) @this + 737 ) = bIndicesDoubleBuffered;
            *( bool* ) ( ( nint ) @this + 738 ) = bDoubleBufferingFromFile;
        }
        internal unsafe static EarClippingToStaticMesh.Triangle* bwu( EarClippingToStaticMesh.Triangle* @this )
        {
            return @this;
        }
        internal unsafe static VisStaticMesh_cl* bwv( VCustomVolumeObject* @this )
        {
            VisStaticMesh_cl* functionReturnValue = default;
            functionReturnValue = byb( ( gz* ) ( ( nint ) @this + 4388 ) );
            return functionReturnValue;
        }
        internal unsafe static void* bwy( gz* @this, uint c )
        {
            void* functionReturnValue = default;
            bxy( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static void* bwz( ne* @this, uint c )
        {
            void* functionReturnValue = default;
            bxt( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal static int bxb( int index, int count )
        {
            int functionReturnValue = default;
            functionReturnValue = ( index + 1 ) % count;
            return functionReturnValue;
        }
        internal static int bxc( int index, int count )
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
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool bxd( hkvVec2* tp1, hkvVec2* tp2, hkvVec2* tp3, hkvVec2* p )
        {
            bool functionReturnValue = default;
            float denominator;
            denominator = ( *( float* ) tp2 - *( float* ) tp1 ) * ( *( float* ) ( ( nint ) tp3 + 4 ) - *( float* ) ( ( nint ) tp1 + 4 ) ) - ( *( float* ) tp3 - *( float* ) tp1 ) * ( *( float* ) ( ( nint ) tp2 + 4 ) - *( float* ) ( ( nint ) tp1 + 4 ) );
            if ( denominator != 0.0f )
            {
                float alpha, beta, gamma;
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
        internal unsafe static void bxi( EarClippingToVMeshFile* @this, int numNeededVertices )
        {
        }
        internal unsafe static ne* bxs( ne* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        internal unsafe static void bxt( ne* @this )
        {
            if ( *( int* ) @this != 0 )
                ddi( *( int* ) @this );
        }
        internal unsafe static VCompiledTechnique* bxu( ne* @this )
        {
            VCompiledTechnique* functionReturnValue = default;
            functionReturnValue = ( VCompiledTechnique* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static ng* bxv( ng* @this, VCompiledEffect* pPtr )
        {
            *( int* ) @this = 0;

            // assignment operator for referencing struct
            bzg( @this, pPtr );
            return @this;
        }
        internal unsafe static VCompiledEffect* bxw( ng* @this )
        {
            VCompiledEffect* functionReturnValue = default;
            functionReturnValue = ( VCompiledEffect* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static gz* bxx( gz* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        internal unsafe static void bxy( gz* @this )
        {
            if ( *( int* ) @this != 0 )
                cwn( *( int* ) @this );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static gz* bxz( gz* @this, VisStaticMesh_cl* pPtr )
        {
            gz* functionReturnValue = default;

            // this class does not automatically initialize the internal reference to null -> you need 
            // to explicitly call the constructor for the allocated instance
            byg( @this, pPtr );
            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static VisStaticMesh_cl* bya( gz* @this )
        {
            VisStaticMesh_cl* functionReturnValue = default;
            functionReturnValue = ( VisStaticMesh_cl* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static VisStaticMesh_cl* byb( gz* @this )
        {
            VisStaticMesh_cl* functionReturnValue = default;
            functionReturnValue = ( VisStaticMesh_cl* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static int byc( hw* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = byh( @this );
            return functionReturnValue;
        }
        internal unsafe static int byd( nh* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = byl( @this );
            return functionReturnValue;
        }
        internal unsafe static int bye( nh* @this, EarClippingToStaticMesh.Triangle* newElement )
        {
            int functionReturnValue = default;
            functionReturnValue = byp( @this, newElement );
            return functionReturnValue;
        }
        internal unsafe static int byf( ni* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = byt( @this );
            return functionReturnValue;
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void byg( gz* @this, VisStaticMesh_cl* pPtr )
        {
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            VisStaticMesh_cl* pDestroy;
            pDestroy = ( VisStaticMesh_cl* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                cwm( ( VManagedResource* ) pPtr );
            if ( pDestroy != null )
                cwn( ( VManagedResource* ) pDestroy );
        }
        internal unsafe static hw* bnt( hw* @this, uint iReserveElements, uint iInitialSize, uint iGrowByNumElements )
        {
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 4 ) = ( int ) iInitialSize;
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 12 ) = ( int ) iGrowByNumElements;
            byw( @this, bqx( ( int ) iReserveElements, ( int ) iInitialSize ) );
            if ( iInitialSize > 0u )
                bqb( *( int* ) @this, ( int ) iInitialSize );
            return @this;
        }
        internal unsafe static int byh( hw* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 4 );
            return functionReturnValue;
        }
        internal unsafe static hkvVec3* byi( hw* @this, int nIndex )
        {
            hkvVec3* functionReturnValue = default;
            functionReturnValue = byx( @this, nIndex );
            return functionReturnValue;
        }
        internal unsafe static nh* byj( nh* @this )
        {
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 12 ) = 0;
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            return @this;
        }
        internal unsafe static int byl( nh* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 4 );
            return functionReturnValue;
        }
        internal unsafe static EarClippingToStaticMesh.Triangle* byo( nh* @this )
        {
            EarClippingToStaticMesh.Triangle* functionReturnValue = default;
            functionReturnValue = ( EarClippingToStaticMesh.Triangle* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static int byp( nh* @this, EarClippingToStaticMesh.Triangle* newElement )
        {
            int functionReturnValue = default;
            int invalidElement;
            invalidElement = *( int* ) ( ( nint ) @this + 4 );
            byy( @this, invalidElement, newElement );
            functionReturnValue = invalidElement;
            return functionReturnValue;
        }
        internal unsafe static ni* byr( ni* @this, uint iReserveElements, uint iInitialSize, uint iGrowByNumElements )
        {
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 4 ) = ( int ) iInitialSize;
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 12 ) = ( int ) iGrowByNumElements;
            bzb( @this, bqx( ( int ) iReserveElements, ( int ) iInitialSize ) );
            if ( iInitialSize > 0u )
                bzd( *( int* ) @this, ( int ) iInitialSize );
            return @this;
        }
        internal unsafe static int byt( ni* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 4 );
            return functionReturnValue;
        }
        internal unsafe static BorderVertex* byu( ni* @this, int nIndex )
        {
            BorderVertex* functionReturnValue = default;
            functionReturnValue = bzc( @this, nIndex );
            return functionReturnValue;
        }
        internal unsafe static void byz( EarClippingToStaticMesh.Triangle* pElements, int nCount )
        {

            // Destructor for POD element is a no-op.
            while ( unchecked( ( nCount-- != 0 ) ) )
            {
                pElements++;
            }
        }
        internal unsafe static void bze( BorderVertex* pElements, int nCount )
        {

            // Destructor for POD element is a no-op.
            while ( unchecked( ( nCount-- != 0 ) ) )
            {
                pElements++;
            }
        }
        internal unsafe static BorderVertex* bzf( BorderVertex* @this )
        {
            bim( ( hkvVec2* ) ( ( nint ) @this + 4 ) );
            return @this;
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void bzg( ng* @this, VCompiledEffect* pPtr )
        {
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            VCompiledEffect* pDestroy;
            pDestroy = ( VCompiledEffect* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                bgd( ( VRefCounter* ) pPtr );
            if ( pDestroy != null )
                caz( ( VRefCounter* ) pDestroy );
        }
        internal unsafe static void bzj( VBaseSubmesh* @this, int iStart, int iNumVertices )
        {
            *( int* ) ( ( nint ) @this + 40 ) = iStart;
            *( int* ) ( ( nint ) @this + 44 ) = iNumVertices;
        }
        internal unsafe static void bzk( VBaseSubmesh* @this, int iStart, int iNumIndices )
        {
            *( int* ) ( ( nint ) @this + 32 ) = iStart;
            *( int* ) ( ( nint ) @this + 36 ) = iNumIndices;
        }
        internal unsafe static void bzl( VisMeshBuffer_cl* @this, VisMeshBuffer_cl.MB_PrimitiveType_e ePrimType )
        {
            *( sbyte* ) ( ( nint ) @this + 88 ) = ( sbyte ) ePrimType;
        }
        internal unsafe static void bzm( hkvAlignedBBox* @this )
        {
            bgo( ( hkvVec3* ) @this );
            bgo( ( hkvVec3* ) ( ( nint ) @this + 12 ) );
        }
        internal unsafe static void bzp( VBaseMesh* @this, IVCollisionMesh* pCollMesh )
        {
            bzr( ( mw* ) ( ( nint ) @this + 128 ), pCollMesh );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void bzq( mw* @this, IVCollisionMesh* pPtr )
        {
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            IVCollisionMesh* pDestroy;
            pDestroy = ( IVCollisionMesh* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                cwm( ( VManagedResource* ) pPtr );
            if ( pDestroy != null )
                cwn( ( VManagedResource* ) pDestroy );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static mw* bzr( mw* @this, IVCollisionMesh* pPtr )
        {
            bzq( @this, pPtr );
            return @this;
        }
        internal unsafe static void bzs( VBaseMesh* @this, IVCollisionMesh* pTraceMesh )
        {
            bzr( ( mw* ) ( ( nint ) @this + 132 ), pTraceMesh );
        }
        internal unsafe static void bzt( VBaseSubmesh* @this, int* iStart, int* iNumVertices )
        {
            *iStart = *( int* ) ( ( nint ) @this + 40 );
            *iNumVertices = *( int* ) ( ( nint ) @this + 44 );
        }
        internal unsafe static void bzu( VManagedResource* @this )
        {
            *( float* ) ( ( nint ) @this + 28 ) = bzx();
            brw( @this, 1 );
        }
        internal unsafe static void bzv( VManagedResource* @this, int iMask )
        {
            *( short* ) ( ( nint ) @this + 24 ) = ( short ) ( *( ushort* ) ( ( nint ) @this + 24 ) & ~iMask );
        }
        internal unsafe static void bzw( VBaseSubmesh* @this, VisSurface_cl* pSurface, int iMaterialIndex )
        {
            *( int* ) ( ( nint ) @this + 28 ) = ( int ) pSurface;
            *( short* ) ( ( nint ) @this + 54 ) = ( short ) iMaterialIndex;
        }
        internal unsafe static hkvVec2* bim( hkvVec2* @this, float _x, float _y )
        {
            *( float* ) @this = _x;
            *( float* ) ( ( nint ) @this + 4 ) = _y;
            return @this;
        }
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
        internal unsafe static int caa( VManagedResource* @this )
        {
            int functionReturnValue = default;
            if ( bvg( @this, 256 ) != 0 && bzz( @this ) == 0 )
            {
                functionReturnValue = 1;
            }
            else
            {
                functionReturnValue = 0;
            }
            return functionReturnValue;
        }
        internal unsafe static float cac( hkvVec3* @this )
        {
            float functionReturnValue = default;
            functionReturnValue = bhz( bia( @this ) );
            return functionReturnValue;
        }
        internal unsafe static int cad( VSimpleCollisionMeshBase* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 20 );
            return functionReturnValue;
        }
        internal unsafe static int cae( IVCollisionMesh* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = cad( ( VSimpleCollisionMeshBase* ) *( int* ) ( ( nint ) @this + 76 ) ) / 3;
            return functionReturnValue;
        }
        internal unsafe static void caf( hkvAlignedBBox* @this, hkvVec3* vChangeXYZ )
        {
            bie( @this );
            bij( ( hkvVec3* ) @this, vChangeXYZ );
            bif( ( hkvVec3* ) ( ( nint ) @this + 12 ), vChangeXYZ );
        }
        internal unsafe static void bgx( hkvAlignedBBox* @this, hkvVec3* v )
        {
            bie( @this );
            bhn( ( hkvVec3* ) @this, v );
            bhp( ( hkvVec3* ) ( ( nint ) @this + 12 ), v );
        }
        internal unsafe static void caj( VColorRef* @this, uint red, uint green, uint blue )
        {
            *( sbyte* ) ( ( nint ) @this + 2 ) = ( sbyte ) red;
            *( sbyte* ) ( ( nint ) @this + 1 ) = ( sbyte ) green;
            *( sbyte* ) @this = ( sbyte ) blue;
        }
        internal static float cak( float f )
        {
            float functionReturnValue = default;
            functionReturnValue = 0.017453292f * f;
            return functionReturnValue;
        }
        internal unsafe static hkvMat3* cal( hkvMat3* @this, float fRotation1, float fRotation2, float fRotation3, hkvEulerMode.Enum EulerMode )
        {
            dcy( @this, cak( fRotation1 ), cak( fRotation2 ), cak( fRotation3 ), EulerMode );
            hkvMat3* functionReturnValue = default;
            functionReturnValue = @this;
            return functionReturnValue;
        }
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool can( hkvResult* @this, hkvResultEnum e )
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
        internal unsafe static hkvMat4* bhh( hkvMat4* @this, hkvInit_None init )
        {
            return @this;
        }
        internal unsafe static int cap( nj* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static VCompiledShaderPass* car( VCompiledTechnique* @this, int iIndex )
        {
            VCompiledShaderPass* functionReturnValue = default;
            functionReturnValue = caq( ( nj* ) ( ( nint ) @this + 20 ), iIndex );
            return functionReturnValue;
        }
        internal unsafe static uint cas( VCompiledShaderPass* @this )
        {
            uint functionReturnValue = default;
            functionReturnValue = ( uint ) ( *( int* ) ( ( nint ) @this + 192 ) );
            return functionReturnValue;
        }
        internal unsafe static int cat( VisMeshBuffer_cl* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = *( int* ) ( ( nint ) @this + 116 );
            return functionReturnValue;
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static void cau( ne* @this, VCompiledTechnique* pPtr )
        {
            if ( *( int* ) @this == ( int ) pPtr )
                return;
            VCompiledTechnique* pDestroy;
            pDestroy = ( VCompiledTechnique* ) *( int* ) @this;
            *( int* ) @this = ( int ) pPtr;
            if ( pPtr != null )
                bgd( ( VRefCounter* ) pPtr );
            if ( pDestroy != null )
                ddi( pDestroy );
        }

        // this function simply assigns the pPtr to the controlled modela and calls AddRef/ Release accordingly
        internal unsafe static ne* cav( ne* @this, VCompiledTechnique* pPtr )
        {
            cau( @this, pPtr );
            return @this;
        }
        internal unsafe static VCompiledEffect* caw( ng* @this )
        {
            VCompiledEffect* functionReturnValue = default;
            functionReturnValue = ( VCompiledEffect* ) *( int* ) @this;
            return functionReturnValue;
        }
        internal unsafe static int cax( int* i32 )
        {
            int functionReturnValue = default;
            functionReturnValue = InterlockedDecrement( i32 );
            return functionReturnValue;
        }
        internal unsafe static void cba( ng* @this )
        {
            if ( *( int* ) @this != 0 )
                caz( *( int* ) @this );
        }
        internal unsafe static int cbc( LightmapPageTweakInfo* @this, int iChannel )
        {
            int functionReturnValue = default;
            if ( btb( ( gy* ) ( ( nint ) @this + iChannel * 4 ) ) == null )
            {
                functionReturnValue = 0;
            }
            else
            {
                functionReturnValue = bdz( cdb( ( gy* ) ( ( nint ) @this + iChannel * 4 ) ) );
            }
            return functionReturnValue;
        }
        internal unsafe static int cbd( LightmapPageTweakInfo* @this, int iChannel )
        {
            int functionReturnValue = default;
            if ( btb( ( gy* ) ( ( nint ) @this + iChannel * 4 ) ) == null )
            {
                functionReturnValue = 0;
            }
            else
            {
                functionReturnValue = bdy( cdb( ( gy* ) ( ( nint ) @this + iChannel * 4 ) ) );
            }
            return functionReturnValue;
        }
        internal unsafe static LightGridTweakInfo* cbe( LightGridTweakInfo* @this )
        {
            *( int* ) ( ( nint ) @this + 8 ) = 0;
            *( int* ) ( ( nint ) @this + 4 ) = 0;
            *( int* ) @this = 0;
            *( int* ) ( ( nint ) @this + 16 ) = 0;
            *( sbyte* ) ( ( nint ) @this + 13 ) = 0;
            *( sbyte* ) ( ( nint ) @this + 12 ) = 0;
            return @this;
        }
        internal unsafe static void cbf( LightGridTweakInfo* @this )
        {
            cbg( @this );
        }
        internal unsafe static void cbg( LightGridTweakInfo* @this )
        {
            if ( *( int* ) @this != 0 )
            {
                bib( *( int* ) @this );
                *( int* ) @this = 0;
            }
            if ( *( int* ) ( ( nint ) @this + 4 ) != 0 )
            {
                bib( *( int* ) ( ( nint ) @this + 4 ) );
                *( int* ) ( ( nint ) @this + 4 ) = 0;
            }
            if ( *( int* ) ( ( nint ) @this + 8 ) != 0 )
            {
                bib( *( int* ) ( ( nint ) @this + 8 ) );
                *( int* ) ( ( nint ) @this + 8 ) = 0;
            }
            *( int* ) ( ( nint ) @this + 16 ) = 0;
        }
        internal unsafe static void cbk( LightmapSceneListener* @this )
        {
            dek( ( IVisCallbackHandler_cl* ) @this );
        }
        internal unsafe static void* cbo( LightGridTweakInfo* @this, uint c )
        {
            void* functionReturnValue = default;
            cbf( @this );
            if ( ( c & 1u ) != 0u )
                delete( @this );

            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static void cbv( LightmapPageTweakInfo* @this, byte* pDestBuffer )
        {

            // update only lightmap pages with changed data
            int i = 0;
            while ( unchecked( ( i < 4 ) ) )
            {
                if ( !cbu( @this, i, pDestBuffer, true ) )
                {
                    i++;
                    continue;
                }

                // reset flag; must not reset the file path
                ddv( cdb( ( gy* ) ( ( nint ) @this + i * 4 ) ), 0, 0, 0, 0, 0, -1, pDestBuffer, 1, 0 );
                i++;
            }
        }
        internal unsafe static long cbz( IVisCallbackHandler_cl* @this, VCallback* pCallback )
        {
            long functionReturnValue = default;
            functionReturnValue = 0L;
            return functionReturnValue;
        }
        internal unsafe static int cca( VLightGrid_cl* @this )
        {
            int functionReturnValue = default;
            functionReturnValue = ddo( @this, 0 );
            return functionReturnValue;
        }
        internal unsafe static nk* cce( nk* @this, IVFileOutStream* pStream )
        {
            *( int* ) @this = ( int ) pStream;

            // destructor assures that the file is closed as soon as this object is destroyed.
            return @this;
        }
        internal unsafe static IVFileOutStream* ccg( nk* @this )
        {
            IVFileOutStream* functionReturnValue = default;
            functionReturnValue = ( IVFileOutStream* ) *( int* ) @this;
            return functionReturnValue;
        }
        [return: MarshalAs( UnmanagedType.U1 )]
        internal unsafe static bool ccj( hkvResult* @this, hkvResultEnum e )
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
        internal unsafe static VFileAccessManager.PathResult* cck( VFileAccessManager.PathResult* @this )
        {
            *( sbyte* ) @this = 0;
            *( sbyte* ) ( ( nint ) @this + 1 ) = 0;
            return @this;
        }
        internal unsafe static hr* bmm( hr* @this )
        {
            bra( @this );
            hr* functionReturnValue = default;
            functionReturnValue = @this;
            return functionReturnValue;
        }
        internal unsafe static VFileAccessManager.NativePathResult* ccl( VFileAccessManager.NativePathResult* @this )
        {
            cck( ( VFileAccessManager.PathResult* ) @this );
            bmm( ( hr* ) ( ( nint ) @this + 2 ) );
            return @this;
        }
        internal unsafe static hkvVec3* bgm( hkvVec3* @this, hkvMat4* lhs, hkvVec3* rhs )
        {
            hkvVec3* functionReturnValue = default;
            bwd( lhs, @this, rhs );
            functionReturnValue = @this;
            return functionReturnValue;
        }

        internal unsafe static void ccm( hkvMat4* @this )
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
        internal unsafe static VColorExpRef* cco( VColorExpRef* @this )
        {
            *( int* ) @this = 0;
            *( sbyte* ) ( ( nint ) @this + 3 ) = 127;
            return @this;
        }
        internal unsafe static void ccq( VColorExpRef* @this, hkvVec3* vDest )
        {
            ddy( *@this, vDest );
        }
        internal unsafe static gy* ccr( gy* @this )
        {
            *( int* ) @this = 0;
            return @this;
        }
        internal unsafe static void ccs( gy* @this )
        {
            if ( *( int* ) @this != 0 )
                cwn( *( int* ) @this );
        }
        internal unsafe static VLightGrid_cl* cct( nm* @this )
        {
            VLightGrid_cl* functionReturnValue = default;
            functionReturnValue = ( VLightGrid_cl* ) *( int* ) @this;
            return functionReturnValue;
        }
    }
}
