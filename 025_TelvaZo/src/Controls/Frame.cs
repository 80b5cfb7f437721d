/*
 * Holds child controls and, optionally, a top and a bottom menu frame. Its layout settings can be
 * edited by hand, but unless Style is Manual, OnInit overwrites them through AutoConfigure with a
 * main, internal or menu preset. For Automatic, the preset is chosen from where the frame sits:
 * under a PanelBase, as a parent frame's menu frame, or anywhere else. The mNew flag lets a preset
 * also set orientation and the row or column count only on the first auto-configuration of a frame
 * built with the parameterless constructor. OnInit creates the menu frames on demand and gives
 * them IDs derived from this frame's ID; AllControls and UpdateIds include them.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Drawing;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using Newtonsoft.Json;
using System.Collections.Generic;
using TelvaZo.Nodes;
using TelvaZo.Common;

namespace TelvaZo.Controls {
  /// <summary>
  /// Container for user controls. Child user controls are automatically positioned depending on the the frame's size, padding, margin and column number settings and number of child controls. When the frame size is changed (due to client window resizing), all child controls are resized and repositioned. If the frame cannot display all child controls the controls are positioned to another frame and two arrows appear on frame's sides that allow the user to navigate between these newly created frames.
  /// </summary>
  [Serializable]
  [ControlInfo(DisplayName = "Frame", Info = "Container for user controls. Child user controls are automatically positioned depending on the the frame's size, padding, margin and column number settings and number of child controls. When the frame size is changed (due to client window resizing), all child controls are resized and repositioned. If the frame cannot display all child controls the controls are positioned to another frame and two arrows appear on frame's sides that allow the user to navigate between these newly created frames.", Icon = "Frame.svg", Parents = "TelvaZo.Nodes.PanelNode, TelvaZo")]
  public class Frame : HolderBase {
    /// <summary>
    /// Number of columns in the frame
    /// </summary>
    private int mColumns;

    /// <summary>
    /// Number of rows in the frame
    /// </summary>
    private int mRows;

    /// <summary>
    /// Indicates whether the panel has a top menu
    /// </summary>
    private bool mTopMenu;

    /// <summary>
    /// Indicates whether the panel has a bottom menu
    /// </summary>
    private bool mBottomMenu;

    /// <summary>
    /// True only after the parameterless constructor and cleared after the first AutoConfigure in
    /// OnInit. The other constructors leave it false, so presets then keep the existing
    /// orientation, rows and columns.
    /// </summary>
    private bool mNew;

    public Frame() {
      mNew = true;
    }

    /// <summary>
    /// Leaves mNew false, so presets never change a loaded frame's orientation, rows or columns.
    /// </summary>
    public Frame(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) {
    }

    /// <summary>
    /// Builds a horizontal strip of one row and five columns, with no padding, spacing, roundness
    /// or title; OnInit uses it for menu frames. It does not set mNew.
    /// </summary>
    public Frame(bool borderFrame) {
      Size = new Size(60, 300);
      Text = "";
      Image = new ImageReference("");
      Padding = 0;
      Spacing = 0;
      Roundness = 0;
      TitleHeight = 0;
      Orientation = FrameOrientation.Horizontal;
      Rows = 1;
      Columns = 5;
      Padding = 0;
      TopMenuSize = 0;
      BottomMenuSize = 0;
      BackColor = new Color("Frame");
    }

    /// <summary>
    /// Defaults for a new frame: a vertical grid of one column and five rows at 300 by 380, with
    /// each menu taking 16.67 percent.
    /// </summary>
    protected override void OnCreate() {
      base.OnCreate();

      Size = new Size(300, 380);
      Columns = 1;
      Rows = 5;
      Text = "";
      Image = new ImageReference("");
      BackColor = new Color("Frame");
      Padding = 5;
      Spacing = 1;
      Roundness = 5;
      TitleHeight = 20;
      TopMenuSize = 16.67;
      BottomMenuSize = 16.67;
      Orientation = FrameOrientation.Vertical;
    }

    #region Setup
    [SettingInfo(Hidden = true, ClientOnly = true)]
    public bool AutoStyle {
      get {
        // Spacing, Padding, TitleHeight, Iconic, BackColor and Roundness filter on this being
        // false, so they are offered only in Manual style, where AutoConfigure leaves them alone.
        return (Style != FrameStyle.Manual);
      }
    }

    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType {
      get {
        return "TelvaZo.Controls.FrameControl";
      }
    }

    [SettingInfo(DisplayName= "Style", Category = "\t\t\t\t\t\t\t\t\t\t\tStyle", Description = "Use automatic button styles.")]
    public FrameStyle Style { get; set; }

    [SettingInfo(DisplayName= "Orientation", Description = "Orientation of the screen defines the control filling order.")]
    public FrameOrientation Orientation { get; set; }

    [SettingInfo(DisplayName= "Rows", Description = "Number of rows in the frame.")]
    public int Rows {
      get {
        return mRows;
      }
      set {
        // Clamps to at least 1, so 0 or -3 is stored as 1; Columns does the same.
        mRows = (value >= 1) ? value : 1;
      }
    }

    [SettingInfo(DisplayName= "Columns", OldSerName = "ColumnCount", Description = "Number of columns in the frame.")]
    public int Columns {
      get {
        return mColumns;
      }
      set {
        mColumns = (value >= 1) ? value : 1;
      }
    }

    [SettingInfo(DisplayName= "Spacing", Description = "Space (in pixels) between panels's child controls.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
    public int Spacing { get; set; }

    [SettingInfo(DisplayName= "Padding", Description = "Padding space (in pixels) between frame's columns.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
    public int Padding { get; set; }

    [SettingInfo(DisplayName= "Title Height", Description = "Height of the title text (in pixels).", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
    public int TitleHeight { get; set; }

    [SettingInfo(DisplayName= "Top Menu", Category = "Menu", Description = "Show top menu.")]
    public bool TopMenu {
      get {
        return mTopMenu;
      }
      set {
        // Only stores the flag; the menu frame itself is created in OnInit.
        mTopMenu = value;
      }
    }

    [SettingInfo(DisplayName= "Top Menu Size", Category = "Menu", Description = "Top menu size in percent (%).")]
    public double TopMenuSize { get; set; }

    [SettingInfo(DisplayName= "Bottom Menu", Category = "Menu", Description = "Show bottom menu.")]
    public bool BottomMenu {
      get {
        return mBottomMenu;
      }
      set {
        mBottomMenu = value;
      }
    }

    [SettingInfo(DisplayName= "Bottom Menu Size", Category = "Menu", Description = "Bottom menu size in percent (%).")]
    public double BottomMenuSize { get; set; }

    /// <summary>
    /// Personal panel for frame menu
    /// </summary>    
    [SettingInfo(DisplayName= "Controls", Description = "Control collection.", Hidden = true)]
    public HolderBase BottomMenuFrame { get; set; }

    /// <summary>
    /// Personal panel for frame menu
    /// </summary>    
    [SettingInfo(DisplayName= "Controls", Description = "Control collection.", Hidden = true)]
    public HolderBase TopMenuFrame { get; set; }
    #endregion Setup

    #region Appearance
    /// <summary>
    /// Child frames read this through their Internal property; SetMenuStyle turns it on.
    /// </summary>
    [SettingInfo(DisplayName= "Iconic", Category = "\t\t\t\tAppearance",
                 Description = "Display iconic controls with auto style.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
    public bool Iconic { get; set; }

    [SettingInfo(DisplayName= "Text", Category = "\t\t\t\tAppearance",
                 Description = "Frame title. Text will be displayed next to frame's image.", Translate = true)]
    public string Text { get; set; }

    [SettingInfo(DisplayName= "Image", Category = "\t\t\t\tAppearance",
                 Description = "Image displayed on the frame's upper left corner.")]
    public ImageReference Image { get; set; }

    [SettingInfo(DisplayName= "Background Image", Category = "\t\t\t\tAppearance", Description = "Control background image.")]
    public ImageReference BackgroundImage { get; set; }

    [SettingInfo(DisplayName= "Background Image Size", Category= "\t\t\t\tAppearance", Description = "Control background image size type.")]
    public BackgroundImageSizeType BackgroundImageSize { get; set; }

    [SettingInfo(DisplayName= "Back Color", Category = "\t\t\t\tAppearance",
                 Description = "Frame's background color.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
    public Color BackColor { get; set; }

    [SettingInfo(DisplayName= "Roundness", Category = "\t\t\t\tAppearance", Description = "Control's roundness of corners.", FilterPropertyName = "AutoStyle", FilterPropertyValue = false)]
    public int Roundness { get; set; }
    #endregion Appearance

    [JsonIgnore]
    public override List<IThemeControl> AllControls {
      get {
        // Builds a new list on each call: the regular Controls first, then the bottom and then the
        // top menu frame. The menu frames are added whenever they exist, even if TopMenu or
        // BottomMenu is now off.
        List<IThemeControl> controls = new List<IThemeControl>();
        var ctls = Controls;
        controls.AddRange(ctls);
        if (BottomMenuFrame != null) {
          controls.Add(BottomMenuFrame);
        }
        if (TopMenuFrame != null) {
          controls.Add(TopMenuFrame);
        }
        return controls;
      }
    }

    public override void UpdateIds() {
      // A menu frame is renamed only while its flag is on. For example, an ID of "P.F1" gives
      // "P.F1.TopMenu", and the same call recurses into it before base.UpdateIds.
      if (TopMenu && (TopMenuFrame != null)) {
        TopMenuFrame.ID = (ID + ".TopMenu");
        TopMenuFrame.UpdateIds();
      }

      if (BottomMenu && (BottomMenuFrame != null)) {
        BottomMenuFrame.ID = (ID + ".BottomMenu");
        BottomMenuFrame.UpdateIds();
      }

      base.UpdateIds();
    }

    public bool Internal {
      get {
        var frm = Holder as Frame;
        // True when the holding control is a Frame with Iconic set.
        return (frm != null) && frm.Iconic;
      }
    }

    public bool Main {
      get {
        // True when this frame sits directly in a PanelBase; AutoConfigure and Menu use it.
        return (Holder as PanelBase != null);
      }
    }

    public bool Menu {
      get {
        var frm = Holder as Frame;
        if (frm != null) {
          // A menu frame counts as a menu only if its parent frame is itself main, either by Style
          // or by being held in a panel.
          if (frm.TopMenuFrame == this) {
            if ((frm.Style == FrameStyle.Main) || frm.Main) {
              return true;
            }
          }
          if (frm.BottomMenuFrame == this) {
            if ((frm.Style == FrameStyle.Main) || frm.Main) {
              return true;
            }
          }
        }
        return false;
      }
    }

    protected override void OnInit() {
      base.OnInit();

      // Presets are applied before the menu frames are created, so a menu frame created below is
      // not configured in this pass.
      if (Style != FrameStyle.Manual) {
        AutoConfigure();
        mNew = false;
      }

      if (TopMenu) {
        // Creates the frame only when it is missing, attaches it to the same Host and passes this
        // frame, cast to HostObject, as its owner.
        if (mTopMenu && (TopMenuFrame == null)) {
          TopMenuFrame = new Frame(true);
          var host = Host;
          var hostOwner = this as HostObject;
          TopMenuFrame.Init(host, hostOwner);
        }
        // The ID is reassigned on every OnInit, including for a menu frame that already exists.
        TopMenuFrame.ID = (ID + ".TopMenu");
      }

      if (BottomMenu) {
        if (mBottomMenu && (BottomMenuFrame == null)) {
          BottomMenuFrame = new Frame(true);
          var host = Host;
          var hostOwner = this as HostObject;
          BottomMenuFrame.Init(host, hostOwner);
        }
        BottomMenuFrame.ID = (ID + ".BottomMenu");
      }
    }

    /// <summary>
    /// Manual matches no case and changes nothing. For Automatic, Main is checked before Menu, so a
    /// frame held by a panel gets the main preset even if it is also registered as a parent's menu
    /// frame.
    /// </summary>
    public virtual void AutoConfigure() {
      switch (Style) {
        case FrameStyle.Automatic:
          if (Main) {
            SetMainStyle();
          } else if (Menu) {
            SetMenuStyle();
          } else {
            SetInternalStyle();
          }
          break;

        case FrameStyle.Main:
          SetMainStyle();
          break;

        case FrameStyle.Internal:
          SetInternalStyle();
          break;

        case FrameStyle.Menu:
          SetMenuStyle();
          break;
      }
    }

    private void SetMainStyle() {
      BackColor = new Color("Frame");
      Padding = 5;
      Spacing = 1;
      Roundness = 5;
      TitleHeight = 20;
      Iconic = false;
      // Orientation and Rows are set only for a new frame, so a later OnInit keeps the user's grid
      // shape.
      if (mNew) {
        Orientation = FrameOrientation.Vertical;
        Rows = 6;
      }
    }

    private void SetInternalStyle() {
      BackColor = Color.Empty;
      Padding = 0;
      Spacing = 1;
      Roundness = 0;
      TitleHeight = 0;
      Iconic = false;
      // Two horizontal columns apply only to a new frame.
      if (mNew) {
        Orientation = FrameOrientation.Horizontal;
        Columns = 2;
      }
    }

    private void SetMenuStyle() {
      BackColor = Color.Empty;
      Padding = 0;
      Spacing = 1;
      Roundness = 0;
      TitleHeight = 0;
      Iconic = true;
      // Five horizontal columns, matching the Frame(bool) strip, apply only to a new frame.
      if (mNew) {
        Orientation = FrameOrientation.Horizontal;
        Columns = 5;
      }
    }

    /// <summary>
    /// Returns this frame and everything under it to Automatic style and the "Frame" background
    /// colour. The presets run only at the next OnInit, which calls AutoConfigure, so padding and
    /// spacing keep their values until then.
    /// </summary>
    public override void ResetStyle() {
      Style = FrameStyle.Automatic;
      BackColor = new Color("Frame");
      foreach (var child in Controls) {
        child.ResetStyle();
      }
      if (TopMenuFrame != null) {
        TopMenuFrame.ResetStyle();
      }
      if (BottomMenuFrame != null) {
        BottomMenuFrame.ResetStyle();
      }
    }
  }
}
