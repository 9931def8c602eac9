using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Serialization;
using CSharpFramework.Math;
using VisionManaged;


// definition per material
// For a given material name, there is a list of filters. A filter can be include, like 'density' for
//example that is controlled by the density map, or exclude where the distance to an object of a specific
//kind is taken into account.
// The materials can be defined in 2 different ways: either by a fixed string, or as a regular expression.

	#region Base class

	[Serializable()]
	public class PlacementMaterialBase : PropertySorter, ISerializable, ICloneable
	{
		public string _materialName;
		public bool _bIsRegEx;

		/// <summary>
		/// The keys read here must match those written by GetObjectData. Renaming one breaks
		/// loading of saved data.
		/// </summary>
		public PlacementMaterialBase(SerializationInfo info, StreamingContext context)
		{
			_materialName = info.GetString("_materialName");
			_bIsRegEx = info.GetBoolean("_bIsRegEx");
		}

		public PlacementMaterialBase()
		{
			_bIsRegEx = false;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_materialName", _materialName);
			info.AddValue("_bIsRegEx", _bIsRegEx);
		}

		/// <summary>
		/// Shallow copy. Derived classes inherit it unchanged.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// In regex mode the pattern is not anchored, so "grass" matches "DryGrass01". In plain
		/// mode the whole name must match, ignoring case. A malformed pattern makes Regex throw.
		/// </summary>
		public bool MatchesMaterialName(string sName)
		{
			bool result = false;
			if (_bIsRegEx)
				result = Regex.IsMatch(sName, _materialName, RegexOptions.IgnoreCase);
			else
				result = String.Compare(sName, _materialName, true) == 0;
			return result;
		}
		public unsafe bool MatchesMaterialName(sbyte* szName)
		{
			return MatchesMaterialName(new string(szName)); // implicit ANSI -> Unicode conversion
		}
	}
	#endregion

	#region Include constraints
	[Serializable()]
	public class PlacementMaterialInclude : PlacementMaterialBase
	{
		public string _densityTexture; // if this is an auxiliary texture, the string is '<Auxiliary Texture #N>', where N should map 0->AUX0 etc.
		public Vector4F _densityTextureMask; // only those channels with a 1 in this mask are evaluated
		public float _density; // non-zero density factor

		public PlacementMaterialInclude(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_density = info.GetSingle("_density");
			_densityTexture = info.GetString("_densityTexture");
			_densityTextureMask = (Vector4F) (info.GetValue("_densityTextureMask", typeof(Vector4F)));
		}

		public PlacementMaterialInclude() : base()
		{
			_density = 1.0f;
			_densityTextureMask = new Vector4F(1.0f, 0.0f, 0.0f, 0.0f);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_density", _density);
			info.AddValue("_densityTexture", _densityTexture);
			info.AddValue("_densityTextureMask", _densityTextureMask);
		}

		/// <summary>
		/// Maps the AUX placeholder strings to their index, for example "&lt;Auxiliary Texture
		/// #3&gt;" gives 3. Any other value gives -1, including the diffuse placeholder, null and a
		/// file name.
		/// </summary>
		public int DesityIsAuxTexture()
		{
			int retval = 0;
			if (_densityTexture == PlacementMaterialInclude.AUX0_TEXTURE)
				retval = 0;
			else if (_densityTexture == PlacementMaterialInclude.AUX1_TEXTURE)
				retval = 1;
			else if (_densityTexture == PlacementMaterialInclude.AUX2_TEXTURE)
				retval = 2;
			else if (_densityTexture == PlacementMaterialInclude.AUX3_TEXTURE)
				retval = 3;
			else if (_densityTexture == PlacementMaterialInclude.AUX4_TEXTURE)
				retval = 4;
			else if (_densityTexture == PlacementMaterialInclude.AUX5_TEXTURE)
				retval = 5;
			else if (_densityTexture == PlacementMaterialInclude.AUX6_TEXTURE)
				retval = 6;
			else if (_densityTexture == PlacementMaterialInclude.AUX7_TEXTURE)
				retval = 7;
			else
				retval = -1;
			return retval;
		}

		public static string DIFFUSE_TEXTURE = "<Diffuse Texture>";
		public static string AUX0_TEXTURE = "<Auxiliary Texture #0>";
		public static string AUX1_TEXTURE = "<Auxiliary Texture #1>";
		public static string AUX2_TEXTURE = "<Auxiliary Texture #2>";
		public static string AUX3_TEXTURE = "<Auxiliary Texture #3>";
		public static string AUX4_TEXTURE = "<Auxiliary Texture #4>";
		public static string AUX5_TEXTURE = "<Auxiliary Texture #5>";
		public static string AUX6_TEXTURE = "<Auxiliary Texture #6>";
		public static string AUX7_TEXTURE = "<Auxiliary Texture #7>";

		/// <summary>
		/// Returns null with the flag false for an empty name or a plain file name. For the diffuse
		/// or AUX placeholders, the flag is true even when the texture comes back null.
		/// </summary>
		public unsafe VTextureObject* GetMaterialTexture(VisSurface_cl* pSurface, bool* bIsSurfaceTexture)
		{
			*bIsSurfaceTexture = false;
			VTextureObject* tex;
			if (string.IsNullOrEmpty(_densityTexture))
				tex = null;
			else
			{
				if (_densityTexture == PlacementMaterialInclude.DIFFUSE_TEXTURE)
				{
					*bIsSurfaceTexture = true;
					// Every lookup here uses the same fixed byte offset from pSurface. All of them
					// must stay in agreement.
					tex = ManagedModule.Vision_VisSurfaceTextures_cl_GetDiffuseTexture((VisSurfaceTextures_cl*)((byte*)pSurface + 12));
				}
				else 
				{
					int auxIndex = DesityIsAuxTexture();
					if (auxIndex >= 0)
					{
						*bIsSurfaceTexture = true;
						// An index at or beyond the surface's auxiliary texture count gives null.
						// For example, #2 on a surface with two auxiliary textures gives null.
						if (auxIndex < ManagedModule.Vision_VisSurfaceTextures_cl_Getm_spAuxiliaryTextures((VisSurfaceTextures_cl*)((byte*)pSurface + 12)))
							tex = ManagedModule.Vision_VisSurfaceTextures_cl_GetAuxiliaryTexture((VisSurfaceTextures_cl*)((byte*)pSurface + 12), auxIndex);
						else
							tex = null;
					}
					else
						tex = null;
				}
			}
			return tex;
		}
	}
	#endregion

	#region Exclude constraints
	[Serializable()]
	public class PlacementMaterialExclude : PlacementMaterialBase
	{
		public float _border; // additional distance to exclude around detected objects
		public PlacementMaterialExclude(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_border = info.GetSingle("_border");
		}

		public PlacementMaterialExclude() : base()
		{
			// The default border follows the global unit scale, for example scaling 0.01 gives 2.
			_border = 200.0f * EditorManager.Settings.GlobalUnitScaling;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_border", _border);
		}
	}
	#endregion
