/*
 * Holds the settings for automatic placement: density, distribution randomness, yaw and scale
 * ranges, height offset, and include and exclude material lists. GetObjectData writes the values
 * under named keys, and the serialization constructor reads the same keys back. m_fGridSpacing is
 * not written, so it comes back as zero after deserialization. Clone gives each copy its own
 * material arrays with cloned elements.
 */
using System;
using ManagedFramework;
using CSharpFramework;
using CSharpFramework.Serialization;
using System.Runtime.Serialization;


	[Serializable()]
	public class AutoPlacementProperties : ISerializable, ICloneable
	{
		public float Density; // in 1/(realworld_units^2)
		public float DistributionRandomness; // 0.0 = eqdistant, 1.0 = fully random with exclusion constraint

		// yaw randomization
		public float MinYaw; // in degree
		public float MaxYaw; // in degree

		// scale randomization
		public float AverageScale;
		public float ScaleVariation;

		public float HeightOffset; // so objects not always stand on ground level

		public PlacementMaterialInclude[] MaterialIncludes;
		public PlacementMaterialExclude[] MaterialExcludes;

		public float m_fGridSpacing;


		/// <summary>
		/// Each key must be present in the stored data, or the SerializationInfo getter throws.
		/// </summary>
		public AutoPlacementProperties(SerializationInfo info, StreamingContext context)
		{
			Density = info.GetSingle("Density");
			DistributionRandomness = info.GetSingle("DistributionRandomness");

			MinYaw = info.GetSingle("MinYaw");
			MaxYaw = info.GetSingle("MaxYaw");

			AverageScale = info.GetSingle("AverageScale");
			ScaleVariation = info.GetSingle("ScaleVariation");

			HeightOffset = info.GetSingle("HeightOffset");

			MaterialIncludes = (PlacementMaterialInclude[])info.GetValue("MaterialIncludes", typeof(PlacementMaterialInclude[]));
			MaterialExcludes = (PlacementMaterialExclude[])info.GetValue("MaterialExcludes", typeof(PlacementMaterialExclude[]));
		}

		/// <summary>
		/// The material arrays stay null here until callers assign them.
		/// </summary>
		public AutoPlacementProperties()
		{
			Density = 1.0f;
			DistributionRandomness = 1.0f;

			MinYaw = 0.0f;
			MaxYaw = 360.0f;

			AverageScale = 1.0f;
			ScaleVariation = 0.2f;

			HeightOffset = 0.0f;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Density", Density);
			info.AddValue("DistributionRandomness", DistributionRandomness);
			info.AddValue("MinYaw", MinYaw);
			info.AddValue("MaxYaw", MaxYaw);
			info.AddValue("AverageScale", AverageScale);
			info.AddValue("ScaleVariation", ScaleVariation);
			info.AddValue("HeightOffset", HeightOffset);

			info.AddValue("MaterialIncludes", MaterialIncludes);
			info.AddValue("MaterialExcludes", MaterialExcludes);
		}

		public virtual object Clone()
		{
			// MemberwiseClone alone would share the material arrays; ConvertAll clones each
			// element, so editing the copy's materials leaves the original unchanged.
			AutoPlacementProperties copy = (AutoPlacementProperties)this.MemberwiseClone();
			if (MaterialIncludes != null)
				copy.MaterialIncludes = Array.ConvertAll(MaterialIncludes, m => (PlacementMaterialInclude)m.Clone());
			if (MaterialExcludes != null)
				copy.MaterialExcludes = Array.ConvertAll(MaterialExcludes, m => (PlacementMaterialExclude)m.Clone());
			return copy;
		}
	}
