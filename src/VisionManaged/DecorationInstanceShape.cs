/*
 * Editor shape for one decoration instance. It stores a seed clamped to [0,1], a tint color, and
 * cached local bounds and radius. Serialization always writes the seed but writes the tint only
 * when it differs from uint.MaxValue; deserialization restores uint.MaxValue when the entry is
 * absent, so the default survives a round trip. Changing the seed calls an empty virtual hook for
 * subclasses to react.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using CSharpFramework;
using CSharpFramework.Scene;
using CSharpFramework.Serialization;
using CSharpFramework.Shapes;

namespace VisionManaged
{
  [Serializable]
  public class DecorationInstanceShape : Shape3D
  {
    /// <summary>
    /// Hint bit cast from a raw value, cleared by OnAddedToScene after the base call has run.
    /// </summary>
    private const ShapeBase.HintFlags_e AddedToSceneHint = (ShapeBase.HintFlags_e)0x1000000;

    /// <summary>
    /// The RandomSeed setter keeps this in [0,1], but direct writes to this public field skip that
    /// clamp.
    /// </summary>
    public float _fRandomSeed;
    public ModelGroup.GroupEntry m_pGroupEntry;
    public float _fCachedRadius;
    public float _fCachedLocalMinX;
    public float _fCachedLocalMinY;
    public float _fCachedLocalMinZ;
    public float _fCachedLocalMaxX;
    public float _fCachedLocalMaxY;
    public float _fCachedLocalMaxZ;
    /// <summary>
    /// uint.MaxValue marks the default tint, which is the one value GetObjectData leaves out.
    /// </summary>
    public uint _iTintColor;

    public DecorationInstanceShape(string name)
      : base(name)
    {
      _fRandomSeed = 0f;
      m_pGroupEntry = null;
      // Cached bounds start as the box -1..1 on each axis, with radius 1.
      _fCachedRadius = 1f;
      _fCachedLocalMinZ = -1f;
      _fCachedLocalMinY = -1f;
      _fCachedLocalMinX = -1f;
      _fCachedLocalMaxZ = 1f;
      _fCachedLocalMaxY = 1f;
      _fCachedLocalMaxX = 1f;
      _iTintColor = uint.MaxValue;
    }

    protected DecorationInstanceShape(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      _fRandomSeed = info.GetSingle("_fRandomSeed");
      // Data saved with the default tint has no _iTintColor entry, because GetObjectData skips it,
      // so the default is rebuilt here.
      if (SerializationHelper.HasElement(info, "_iTintColor"))
        _iTintColor = info.GetUInt32("_iTintColor");
      else
        _iTintColor = uint.MaxValue;
    }

    [PropertyOrder(1)]
    [Description("Random value to pick a model from the model group")]
    [SortedCategory("Seed", 7)]
    public float RandomSeed
    {
      get { return _fRandomSeed; }
      set
      {
        _fRandomSeed = value;
        // For example, 1.5 is stored as 1 and -0.2 as 0; NaN fails both comparisons and is stored
        // unchanged.
        if (_fRandomSeed < 0f)
          _fRandomSeed = 0f;
        else if (_fRandomSeed > 1f)
          _fRandomSeed = 1f;
        // Runs on every assignment, even when the clamped value equals the old one.
        TriggerSeedUpdate();
      }
    }

    public override void OnAddedToScene()
    {
      base.OnAddedToScene();
      RemoveHint(AddedToSceneHint);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("_fRandomSeed", _fRandomSeed);
      if (_iTintColor != uint.MaxValue)
        info.AddValue("_iTintColor", _iTintColor);
    }

    /// <summary>
    /// Empty hooks that subclasses override to react to group or seed changes.
    /// </summary>
    protected virtual void TriggerGroupUpdate()
    {
    }

    protected virtual void TriggerSeedUpdate()
    {
    }
  }
}
