/*
 * Exposes a numeric volume level and an optional mute flag as the smart-home Volume trait. The
 * trait is configured once VolumeReference is filled. GetAttributes then advertises the maximum
 * level, and mute support if MuteReference is filled, while GetStates reads both references
 * through their typed GetValue. FulfillCommand writes incoming mute, absolute and relative volume
 * commands back through SetReferenceValue. OnStart and OnStop must stay paired so each change
 * subscription is added and removed exactly once.
 */
namespace SollaRex.Common.Traits
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using SollaRex.Common.Data;
  using SollaRex.Common.Enums;
  using SollaRex.Common.References;
  using Newtonsoft.Json.Linq;
  using System;
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// This trait supports remote volume changes on TVs, speakers, headsets, and media streaming devices.
  /// </summary>
  [Serializable]
  public class VolumeTrait : TraitBase
  {
    #region Public Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public VolumeTrait() : base()
    {
      // Both references exist from construction, so the Empty checks always have an object to
      // read. 100 is the default ceiling reported as volumeMaxLevel.
      this.VolumeReference = new GoogleValueInteger();
      this.MuteReference = new GoogleValueBoolean();
      this.VolumeMaxLevel = 100;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public VolumeTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {

    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The current volume level of the media player.
    /// </summary>    
    [SettingInfo(DisplayName = "Volume", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
    public GoogleValueInteger VolumeReference { get; set; }

    /// <summary>
    /// The maximum volume level, assuming a baseline of 0 (mute).
    /// </summary>
    [SettingInfo(DisplayName = "Volume Max Level", Description = "The maximum volume level, assuming a baseline of 0 (mute).")]
    public Int32 VolumeMaxLevel { get; set; }

    /// <summary>
    /// Current mute status.
    /// </summary>
    [SettingInfo(DisplayName = "Mute", Description = "[Optional]", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
    public GoogleValueBoolean MuteReference { get; set; }

    #endregion

    #region Protected Methods
    /// <summary>
    /// Called when the BOS is starting up.
    /// </summary>
    protected override void OnStart()
    {
      base.OnStart();

      // From start-up on, changes to either the volume or the mute value are passed to this
      // trait's PropertyChanged handler.
      this.VolumeReference.PropertyChanged += this.PropertyChanged;
      this.MuteReference.PropertyChanged += this.PropertyChanged;
    }

    /// <summary>
    /// Called when the BOS is stopping.
    /// </summary>
    protected override void OnStop()
    {
      base.OnStop();

      // Removes exactly the handlers added in OnStart, so a restart does not leave a second
      // subscription behind.
      this.VolumeReference.PropertyChanged -= this.PropertyChanged;
      this.MuteReference.PropertyChanged -= this.PropertyChanged;
    }

    /// <summary>
    /// Called to add attributes to the <see cref="GoogleDevice"/>.
    /// </summary>
    /// <param name="device"></param>
    public override void GetAttributes(GoogleDevice device)
    {
      if (!this.IsSet())
        return;

      device.Traits.Add("action.devices.traits.Volume");
      device.AddAttribute("volumeMaxLevel", JToken.FromObject(this.VolumeMaxLevel));
      // volumeCanMuteAndUnmute is added only when a mute reference is configured; otherwise the
      // attribute is left out.
      if (!this.MuteReference.Empty)
        device.AddAttribute("volumeCanMuteAndUnmute", JToken.FromObject(true));
    }

    /// <summary>
    /// Called to build states for the trait.
    /// </summary>
    /// <param name="jStates"></param>
    public override void GetStates(JObject jStates)
    {
      if (!this.IsSet())
        return;

      // The cast to Int32 holds because GoogleValueInteger.GetValue always returns an int, 0 when
      // nothing is stored.
      this.AddState(jStates, "currentVolume", (Int32)this.VolumeReference.GetValue());
      if (!this.MuteReference.Empty)
        this.AddState(jStates, "isMuted", (Boolean)this.MuteReference.GetValue());
    }

    /// <summary>
    /// Returns true if this is properly configured.
    /// </summary>
    /// <returns></returns>
    public override bool IsSet()
    {
      if (this.VolumeReference.Empty)
        return false;

      return true;
    }

    /// <summary>
    /// Called to execute a command.
    /// </summary>
    /// <param name="command">Command to execute.</param>
    /// <param name="jStates">The states list to add results to.</param>
    protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
    {
      if (command.Command == "action.devices.commands.mute")
      {
        // Each parameter is read by name from the command and converted with Newtonsoft's ToObject
        // before it is written to the reference.
        Boolean state = command.Params["mute"].ToObject<Boolean>();
        this.MuteReference.SetReferenceValue(state);
      }
      else if (command.Command == "action.devices.commands.setVolume")
      {
        Int32 volumeLevel = command.Params["volumeLevel"].ToObject<Int32>();
        this.VolumeReference.SetReferenceValue(volumeLevel);
      }
      else if (command.Command == "action.devices.commands.volumeRelative")
      {
        // Relative steps are added to the current level and the sum, kept within 0..VolumeMaxLevel,
        // is written back. A level of 40 with relativeSteps of -5 writes 35, and with +5 writes 45.
        Int32 relativeSteps = command.Params["relativeSteps"].ToObject<Int32>();
        Int32 currentLevel = (Int32)this.VolumeReference.GetValue();
        currentLevel += relativeSteps;
        currentLevel = Math.Min(Math.Max(currentLevel, 0), this.VolumeMaxLevel);
        this.VolumeReference.SetReferenceValue(currentLevel);
      }

      // Every branch, and any unmatched command, reports SUCCESS; the return value of
      // SetReferenceValue is not consulted.
      return ExecuteStateEnum.SUCCESS;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Returns a lit of supported commands.
    /// </summary>
    protected override List<string> SupportedCommands
    {
      get
      {
        return new List<string>()
        {
          "action.devices.commands.mute",
          "action.devices.commands.setVolume",
          "action.devices.commands.volumeRelative",
        };
      }
    }
    #endregion
  }
}
