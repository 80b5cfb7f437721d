/*
 * Maps five configurable function references (pause, resume, stop, next, previous) onto the
 * smart-home TransportControl trait. Configuration decides everything here. IsSet is true once any
 * reference is filled, GetAttributes then advertises only the filled ones, and FulfillCommand
 * sends an incoming command string to the matching reference. The trait reports no state, so
 * GetStates leaves the state object untouched. The default constructor gives each reference an
 * instance, and every other member reads their Empty flags.
 */
namespace SollaRex.Common.Traits
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References;
  using SollaRex.Common.Data;
  using SollaRex.Common.Enums;
  using Newtonsoft.Json.Linq;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.Serialization;

  /// <summary>
  /// This trait supports remote media play control, such as TVs and media streaming devices.
  /// </summary>
  [Serializable]
  public class TransportControlTrait : TraitBase
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public TransportControlTrait() : base()
    {
      // Each reference is created here so that the Empty checks in IsSet, GetAttributes and
      // FulfillCommand always have an object to read.
      this.PauseReference = new FunctionReference();
      this.ResumeReference = new FunctionReference();
      this.StopReference = new FunctionReference();
      this.NextReference = new FunctionReference();
      this.PreviousReference = new FunctionReference();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public TransportControlTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Reference to execute the function to pause.
    /// </summary>
    [SettingInfo(DisplayName = "Pause", Description = "[Optional]")]
    public FunctionReference PauseReference { get; set; }

    /// <summary>
    /// Reference to execute the function to resume.
    /// </summary>
    [SettingInfo(DisplayName = "Resume", Description = "[Optional]")]
    public FunctionReference ResumeReference { get; set; }

    /// <summary>
    /// Reference to execute the function to stop.
    /// </summary>
    [SettingInfo(DisplayName = "Stop", Description = "[Optional]")]
    public FunctionReference StopReference { get; set; }

    /// <summary>
    /// Reference to execute the function to skip to the next item.
    /// </summary>
    [SettingInfo(DisplayName = "Next", Description = "[Optional]")]
    public FunctionReference NextReference { get; set; }

    /// <summary>
    /// Reference to execute the function to skip back to the previous item.
    /// </summary>
    [SettingInfo(DisplayName = "Previous", Description = "[Optional]")]
    public FunctionReference PreviousReference { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to add attributes to the <see cref="GoogleDevice"/>.
    /// </summary>
    /// <param name="device"></param>
    public override void GetAttributes(GoogleDevice device)
    {
      // An unconfigured trait adds nothing, so the device does not advertise TransportControl at
      // all.
      if (!this.IsSet())
        return;

      device.Traits.Add("action.devices.traits.TransportControl");

      // The list is built in a fixed order and skips empty references. For example, with only Stop
      // and Next configured the attribute becomes ["STOP", "NEXT"]. IsSet has already guaranteed
      // at least one entry.
      List<string> supportedCommands = new List<string>();
      if (!this.PauseReference.Empty) supportedCommands.Add("PAUSE");
      if (!this.ResumeReference.Empty) supportedCommands.Add("RESUME");
      if (!this.StopReference.Empty) supportedCommands.Add("STOP");
      if (!this.NextReference.Empty) supportedCommands.Add("NEXT");
      if (!this.PreviousReference.Empty) supportedCommands.Add("PREVIOUS");

      // The list is converted to an array so the attribute is serialised as a JSON array of
      // strings.
      device.AddAttribute("transportControlSupportedCommands", JToken.FromObject(supportedCommands.ToArray()));
    }

    /// <summary>
    /// Called to build states for the trait.
    /// </summary>
    /// <param name="jStates"></param>
    public override void GetStates(JObject jStates)
    {
      //We have no states
    }

    /// <summary>
    /// Returns true if this is properly configured.
    /// </summary>
    /// <returns></returns>
    public override bool IsSet()
    {
      // The trait counts as configured when at least one of the five references is filled; only
      // all five empty returns false.
      if (this.PauseReference.Empty && this.ResumeReference.Empty && this.StopReference.Empty && this.NextReference.Empty && this.PreviousReference.Empty)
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
      // Each branch compares the full command name exactly and case-sensitively. It then answers
      // ERROR if the matching reference was left empty, since GetAttributes never advertised that
      // command.
      if (command.Command == "action.devices.commands.mediaStop")
      {
        if (this.StopReference.Empty)
          return ExecuteStateEnum.ERROR;

        // The function is started through ExecuteFunctionNewThread and nothing it returns is
        // inspected, so the SUCCESS below does not depend on what the function does.
        this.StopReference.ExecuteFunctionNewThread();
      }
      else if (command.Command == "action.devices.commands.mediaNext")
      {
        if (this.NextReference.Empty)
          return ExecuteStateEnum.ERROR;

        this.NextReference.ExecuteFunctionNewThread();
      }
      else if (command.Command == "action.devices.commands.mediaPrevious")
      {
        if (this.PreviousReference.Empty)
          return ExecuteStateEnum.ERROR;

        this.PreviousReference.ExecuteFunctionNewThread();
      }
      else if (command.Command == "action.devices.commands.mediaPause")
      {
        if (this.PauseReference.Empty)
          return ExecuteStateEnum.ERROR;

        this.PauseReference.ExecuteFunctionNewThread();
      }
      else if (command.Command == "action.devices.commands.mediaResume")
      {
        if (this.ResumeReference.Empty)
          return ExecuteStateEnum.ERROR;

        this.ResumeReference.ExecuteFunctionNewThread();
      }

      // This line is reached after any branch that started its function, and also for a command
      // string that matches none of the five branches.
      return ExecuteStateEnum.SUCCESS;
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// Returns a lit of supported commands.
    /// </summary>
    protected override List<string> SupportedCommands
    {
      get
      {
        // A new list is built on each read; its five names are exactly the strings compared in
        // FulfillCommand.
        return new List<string>()
        {
          "action.devices.commands.mediaStop",
          "action.devices.commands.mediaNext",
          "action.devices.commands.mediaPrevious",
          "action.devices.commands.mediaPause",
          "action.devices.commands.mediaResume"
        };
      }
    }
    #endregion
  }
}
