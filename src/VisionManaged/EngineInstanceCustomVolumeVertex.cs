/*
 * Handles one vertex shape of a custom volume on the engine side without a native object of its
 * own, so most setters do nothing and position, orientation and picking come from the two shapes
 * it was given. When the vertex's local position really changes, it asks the owner's engine
 * instance, cast to EngineInstanceCustomVolumeObject, to refresh its local vertex positions.
 * Removal from the scene asks for a full retriangulation instead. The only native resource it can
 * hold is the icon texture released in DisposeObject.
 */
using System;
using System.Runtime.InteropServices;
using CSharpFramework;
using CSharpFramework.View;
using CSharpFramework.Shapes;
using ManagedFramework;
using CSharpFramework.Scene;
using CSharpFramework.Math;

namespace VisionManaged {
	public class EngineInstanceCustomVolumeVertex : IEngineInstanceObject3D {
		/// <summary>
		/// Shape whose engine instance rebuilds the volume mesh; the vertex also borrows its
		/// orientation.
		/// </summary>
		private CSharpFramework.Shapes.Shape3D m_pOwner;
		/// <summary>
		/// The vertex's own shape, read for both local and world positions.
		/// </summary>
		private Shape3D                    m_pShape;

		/// <summary>
		/// Last local position that triggered a mesh update, so repeated SetPosition calls without
		/// real movement cost nothing.
		/// </summary>
		private Vector3F                   m_previousLocalPosition;

		public EngineInstanceCustomVolumeVertex(Shape3D shape, Shape3D owner) {
			m_pShape = shape;
			m_pOwner = owner;
		}

		override unsafe public void DisposeObject() {
            // Releases the icon at most once; nulling the field turns a second dispose into a
            // no-op.
            if (m_pIcon != null) {
                Vision.VManagedResource_Release((VManagedResource*)m_pIcon);
                m_pIcon= null;
            }
		}

		override public IntPtr GetNativeObject() {
            return IntPtr.Zero;
        }

		override public void OnPostEngineInstanceCreation() {
            base.OnPostEngineInstanceCreation();
		}

		override public void SetVisible([MarshalAs(UnmanagedType.U1)] bool bStatus) {
		}

		override public void SetOrientation(float yaw, float pitch, float roll) {
		}

		override public void SetScaling(float x, float y, float z) {
		}

		override public void SetObjectKey(String key) {
		}

		/// <summary>
		/// The ray is tested against the owner's local box, placed at its position and rotation;
		/// result is changed only on a hit, so a miss keeps any earlier hit.
		/// </summary>
		override public void TraceShape(Shape3D ownerShape, Vector3F rayStart, Vector3F rayEnd, ref ShapeTraceResult result) {
            Matrix3F matrix = ownerShape.RotationMatrix;
            Vector3F pos = ownerShape.Position;
            if (ConversionUtils.TraceOrientedBoundingBox(ownerShape.LocalBoundingBox , pos, matrix, rayStart, rayEnd, ref result)) {
				result.hitShape = ownerShape;
			}
		}

		override public bool GetLocalBoundingBox(ref BoundingBox bbox) {
            // Half-size 15 times the global unit scaling, e.g. a scaling of 1 gives a 30-unit cube
            // around the vertex.
            float size = 15.0f * EditorManager.Settings.GlobalUnitScaling;
            bbox.Set(-size,-size,-size, size, size, size);
            return true;
		}

		override public bool OnExport(SceneExportInfo info) {
            return true;
		}

		override public unsafe void* GetObject3D() {
            return null;
        }

		override public void SetPosition(float x, float y, float z) {
            // The passed coordinates are ignored; the mesh update depends on the shape's
            // local-space position.
            Vector3F localPos = m_pShape.LocalSpacePosition;
            if (m_previousLocalPosition == localPos)
                return;

            m_previousLocalPosition = m_pShape.LocalSpacePosition;
            // Skips the update while the owner has no engine instance; an instance of another type
            // makes the cast throw.
            if (m_pOwner._engineInstance!=null)
                ((EngineInstanceCustomVolumeObject)m_pOwner._engineInstance).UpdateStaticMesh(EngineInstanceCustomVolumeObject.VUpdateType_e.VUT_UPDATE_LOCAL_VERTEX_POSITIONS);
		}

		override public bool GetPosition(ref Vector3F enginePosition) {
			enginePosition = m_pShape.Position;
            return true;
		}

		override public bool GetOrientation(ref Vector3F engineOrientation) {
			// A vertex reports its owner's orientation, or false when it has no owner.
			if (m_pOwner!=null) 
				return m_pOwner._engineInstance.GetOrientation(ref engineOrientation);
			return false;
		}

		unsafe private VTextureObject* m_pIcon = null;

        /// <summary>
        /// Asks for a full retriangulation rather than the position-only update used by
        /// SetPosition.
        /// </summary>
        public void OnRemoveFromScene()
        {
            if (m_pOwner._engineInstance!=null) 
                ((EngineInstanceCustomVolumeObject)m_pOwner._engineInstance).UpdateStaticMesh(EngineInstanceCustomVolumeObject.VUpdateType_e.VUT_UPDATE_RETRIANGULATE);
        }
    };
}
