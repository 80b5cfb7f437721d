/*
 * Keeps an ordered list of Camera objects that the configuration framework edits as the children
 * of one project node. The cameras move between three forms: a private XML byte array (SaveToArray
 * writes it and LoadFromArray reads it back), an export document made of nested "entry" elements
 * (Write), and localization key/value pairs (L10NKeys). The create, delete, move and drop methods
 * all change that one list in place, so its order is the order shown and written. A button is
 * linked and exported only when the camera uses buttons, its command id is above 0 and its ko ID
 * is above 0; Write and GetLinks both apply this same test.
 */
using de.cyteza.config_framework;
using de.cyteza.config_framework.Extension;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace hs_config_camera
{
   public class ConfigCamera : ILocalizablePlugin, IPlugin, IWidgetProject
   {
      /// <summary>
      /// Shared by every member; LoadFromArray and CreateChild append to it, DeleteChild removes
      /// from it, and the Move methods reorder it.
      /// </summary>
      private IList<Camera> cameras;

      /// <summary>
      /// Ids 0 to 2 with localization keys; Write turns id 1 into "set", id 2 into "toggle" and
      /// anything else into "none".
      /// </summary>
      private readonly static List<CCmd> _commands = new List<CCmd>
      {
          new CCmd(0, "#0-2_cmd_none"),
          new CCmd(1, "#0-2_cmd_set"),
          new CCmd(2, "#0-2_cmd_toggle")
      };

      public ConfigCamera()
      {
         cameras = new List<Camera>();
      }

      internal static List<CCmd> Commands
      {
         get { return ConfigCamera._commands; }
      }

      #region Interface: ILocalizablePlugin
      /// <summary>
      /// Keys are "{ID}.caption" and "{ID}.{index}.button". The index counts every button,
      /// including those with empty captions, so camera 3 with captions "" and "Open" yields only
      /// "3.1.button" = "Open". Cameras sharing an ID overwrite each other's entries.
      /// </summary>
      public string[,] L10NKeys
      {
         get
         {
            IDictionary<string, string> dict = new Dictionary<string, string>(this.cameras.Count);

            foreach (Camera cam in this.cameras)
            {
               dict[String.Format("{0}.caption", cam.ID)] = cam.Caption;
               if (cam.UseButtons)
               {
                  int i = 0;
                  foreach (CKamButton btn in cam.Buttons)
                  {
                     if (!String.IsNullOrEmpty(btn.caption))
                        dict[String.Format("{0}.{1}.button", cam.ID, i)] = btn.caption;
                     ++i;
                  }
               }
            }

            return dict.ConvertDictionaryToArray2D<string>();
         }
      }
      #endregion

      #region Interface: IPlugin
      /// <summary>
      /// Does nothing with the language, XML or image manager it receives.
      /// </summary>
      public void Init(string defaultLang, XmlReader xml, CPluginImageManager imageManager)
      {
      }

      /// <summary>
      /// Null data leaves the list unchanged. Cameras are appended rather than replacing the list,
      /// so loading into an instance that already has cameras adds to them. On a parse error the
      /// message is logged, and cameras read before the error stay in the list.
      /// </summary>
      public void LoadFromArray(byte[] data)
      {
         if (data != null)
         {
            try
            {
               using (XmlReader xml = XmlReader.Create(new MemoryStream(data)))
               {
                  xml.MoveToContent();

                  // An empty root such as <project/> means there are no cameras, so reading is
                  // skipped.
                  if (!xml.IsEmptyElement)
                  {
                     while (xml.Read())
                     {
                        if (xml.NodeType == XmlNodeType.Element)
                        {
                           // Elements other than "cam" are passed over.
                           switch (xml.Name)
                           {
                              case "cam":
                                 {
                                    // Unlike CreateChild, which passes true.
                                    Camera cam = new Camera(false);
                                    // ReadSubtree limits LoadData to this one cam element; once
                                    // that reader is disposed, the outer reader sits at the
                                    // element's end, so the loop carries on with its siblings.
                                    using (XmlReader subtree = xml.ReadSubtree())
                                       cam.LoadData(subtree);
                                    cameras.Add(cam);
                                 }
                                 break;
                           }
                        }
                     }
                  }
               }
            }
            catch (Exception ex)
            {
               CQConfig.FW.LogError("LoadFromArray: " + ex.Message);
            }
         }
      }

      /// <summary>
      /// Uses the layout LoadFromArray expects: a "project" root holding each camera's WriteData
      /// output. On failure the data is null and the message goes to the console, not to the
      /// framework log.
      /// </summary>
      public void SaveToArray(out byte[] data)
      {
         try
         {
            using (MemoryStream mem = new MemoryStream())
            {

               using (XmlWriter xml = XmlWriter.Create(mem))
               {
                  xml.WriteStartElement("project");
                  foreach (Camera cam in cameras)
                     cam.WriteData(xml);
                  xml.WriteEndElement();

                  xml.Flush();
               }

               // Taken after the writer is disposed, so all buffered output is already in the
               // stream.
               data = mem.ToArray();
            }
         }
         catch (Exception ex)
         {
            Console.WriteLine("SaveToArray() " + ex.Message);
            data = null;
         }
      }

      /// <summary>
      /// Writes project/api_version, then a "views" block with four flags set to True, then
      /// datapoints/repeats with one "repeat" per camera in list order. Any exception, such as a
      /// codec name missing from CodecNames, is logged and yields null data.
      /// </summary>
      public void Write(out byte[] data)
      {
         try
         {
            using (MemoryStream mem = new MemoryStream())
            {

               using (XmlWriter xml = XmlWriter.Create(mem))
               {
                  xml.WriteStartElement("project");

                  xml.WriteElementString("api_version", "1.0");

                  xml.WriteStartElement("views");
                  xml.WriteElementString("homeserver", "True");
                  xml.WriteElementString("homeserver_half", "True");
                  xml.WriteElementString("homeserver_full", "True");
                  xml.WriteElementString("homeserver_mobile", "True");
                  xml.WriteEndElement();

                  xml.WriteStartElement("datapoints");
                  xml.WriteStartElement("repeats");

                  foreach (Camera cam in cameras)
                  {
                     xml.WriteStartElement("repeat");
                     xml.WriteAttributeString("id", "cam");

                     WriteNodeEntry(xml, "config", "title", "string", cam.Caption);

                     WriteNodeEntry(xml, "select", "authType", "", cam.AuthenticationType.Mode.ToString());
                     WriteNodeEntry(xml, "config", "usr", "string", cam.User);
                     WriteNodeEntry(xml, "config", "pwd", "string", cam.Password);

                     WriteNodeEntry(xml, "config", "refreshRateFullscreen", "integer", cam.RefreshRateFullScreen.ToString());
                     // The multiview rate is written as a millisecond count, while the fullscreen
                     // rate uses its ToString text.
                     WriteNodeEntry(xml, "config", "refreshRateMultiview", "integer", cam.RefreshRateMultiview.ToMilliseconds());

                     // Leaves the "codec" select and its option entry open; the jpeg and mjpeg
                     // entries below become children of that option until WriteEndNodeSelection
                     // closes both.
                     WriteStartNodeSelect(xml, "select", "codec", "option", Camera.CodecNames[cam.CodecName].ID.ToString());
                     WriteNodeEntry(xml, "config", "jpegUrl", "string", cam.UrlJpeg);
                     WriteNodeEntry(xml, "config", "jpegParameterFullscreen", "string", cam.ParamsJpegFull);
                     WriteNodeEntry(xml, "config", "jpegParameterQuadrant", "string", cam.ParamsJpegQuadrant);
                     WriteNodeEntry(xml, "config", "jpegParameterMultiview", "string", cam.ParamsJpegMultiview);
                     WriteNodeEntry(xml, "config", "jpegParameterAppFullscreen", "string", cam.ParamsJpegAppFull);
                     WriteNodeEntry(xml, "config", "jpegParameterAppMultiview", "string", cam.ParamsJpegAppMultiview);

                     WriteNodeEntry(xml, "config", "mjpegUrl", "string", cam.UrlMjpg);
                     WriteNodeEntry(xml, "config", "mjpegParameterFullscreen", "string", cam.ParamsMjpegFull);
                     WriteNodeEntry(xml, "config", "mjpegParameterQuadrant", "string", cam.ParamsMjpegQuad);
                     WriteNodeEntry(xml, "config", "mjpegParameterAppFullscreen", "string", cam.ParamsMjpegAppFull);
                     WriteEndNodeSelection(xml);

                     // The button entries are nested inside the "yes"/"no" option of this select.
                     WriteStartNodeSelect(xml, "select", "buttons", "option", (cam.UseButtons ? "yes" : "no"));
                     {
                        // hs@ indices are 1 bases
                        int btnId = 1;
                        // btnId grows for every button, skipped ones included, so each number
                        // keeps its slot position; if the first button is skipped, the second is
                        // still written as button2.
                        foreach (CKamButton btn in cam.Buttons)
                        {
                           if (cam.UseButtons && btn.cmd.id > 0 && btn.ko.ID > 0)
                           {
                              WriteNodeEntry(xml, "config", "button" + btnId + "Text", "string", btn.caption);
                              WriteNodeEntry(xml, "datapoint", "button" + btnId + "Tag", "Float", btn.ko.ID.ToString());
                              string cmd = "none";
                              switch (btn.cmd.id)
                              {
                                 case 1: cmd = "set"; break;
                                 case 2: cmd = "toggle"; break;
                                 default: cmd = "none"; break;
                              }
                              WriteNodeEntry(xml, "select", "button" + btnId + "Operation", "", cmd);
                              // Invariant culture keeps the value text independent of the
                              // machine's regional settings.
                              WriteNodeEntry(xml, "config", "button" + btnId + "Value", "string", btn.value.ToString(CultureInfo.InvariantCulture));
                           }
                           ++btnId;
                        }
                     }
                     WriteEndNodeSelection(xml);

                     xml.WriteEndElement();
                  }

                  // Closes, in order, repeats, datapoints and then project.
                  xml.WriteEndElement();
                  xml.WriteEndElement();

                  xml.WriteEndElement();

                  xml.Flush();
               }

               data = mem.ToArray();
            }
         }
         catch (Exception ex)
         {
            CQConfig.FW.LogError("Write: " + ex.Message);
            data = null;
         }
      }

      /// <summary>
      /// Writes a single leaf "entry". The type attribute is left out when empty, as it is for the
      /// select-style entries.
      /// </summary>
      private void WriteNodeEntry(XmlWriter xml, string node, string id, string type, string value)
      {
         xml.WriteStartElement("entry");
         xml.WriteAttributeString("node", node);
         xml.WriteAttributeString("id", id);
         if (!String.IsNullOrEmpty(type))
            xml.WriteAttributeString("type", type);
         xml.WriteString(value);
         xml.WriteEndElement();  // entry
      }

      /// <summary>
      /// Leaves two elements open, so each call must be matched by one WriteEndNodeSelection.
      /// </summary>
      private void WriteStartNodeSelect(XmlWriter xml, string node, string id, string entry_node, string entry_id)
      {
         xml.WriteStartElement("entry");
         xml.WriteAttributeString("node", node);
         xml.WriteAttributeString("id", id);
         xml.WriteStartElement("entry");
         xml.WriteAttributeString("node", entry_node);
         xml.WriteAttributeString("id", entry_id);
      }

      private void WriteEndNodeSelection(XmlWriter xml)
      {
         xml.WriteEndElement();  // entry
         xml.WriteEndElement();  // entry
      }

      /// <summary>
      /// Appends to the caller's list without checking for duplicates, so two buttons on the same
      /// ko add it twice.
      /// </summary>
      public void GetLinks(ref List<CPluginLink> links)
      {
         foreach (Camera cam in cameras)
         {
            foreach (CKamButton btn in cam.Buttons)
            {
               if (cam.UseButtons && btn.cmd.id > 0 && btn.ko.ID > 0)
                  links.Add(btn.ko);
            }
         }
      }
      #endregion

      #region Interface: IWidgetProject
      public CPluginListItems GetChilds()
      {
         CPluginListItems list = new CPluginListItems();
         // Turning off sorting keeps the displayed order equal to the list order that
         // MoveChildUp/MoveChildDown set.
         list.Sort = false;

         foreach (Camera cam in cameras)
            list.Items.Add(new CPluginListItem(cam.ID, cam));

         return list;
      }

      public void OnSelectChild(CPluginListItem child, CGridFields fields)
      {
         fields.HelpTopic = "/html/lines.html";

         (child.Tag as Camera)?.AppendFields(fields);
      }

      public CPluginListItem CreateChild()
      {
         Camera cam = new Camera(true);
         cameras.Add(cam);

         // The new camera goes to the end of the list.
         return new CPluginListItem(cam.ID, cam);
      }

      public bool DeleteChild(CPluginListItem child)
      {
         // A Tag that is not a Camera turns into null through the as cast, and Remove(null) then
         // returns false.
         if (child != null && child.Tag != null)
         {
            Camera cam = child.Tag as Camera;
            return cameras.Remove(cam);
         }

         return false;
      }

      public void OnItemChanged(CHsBase item, ItemChangedTypes type)
      {
      }

      public bool Validate(ref List<CPluginErrorItem> errors)
      {
         bool valid = true;

         // &= does not short-circuit, so every camera is validated and reports its errors even
         // after one fails.
         foreach (Camera cam in cameras)
            valid &= cam.Validate(errors);

         return valid;
      }

      public void Free()
      {
      }

      /// <summary>
      /// Remove followed by Insert at old-1 swaps the camera with the one before it: for [A,B,C],
      /// moving C (old=2) gives [A,C,B]. The first item stays where it is.
      /// </summary>
      public void MoveChildUp(CPluginListItem child)
      {
         Camera cam = child.Tag as Camera;

         if (cameras.Contains(cam))
         {
            int old = cameras.IndexOf(cam);
            if (old > 0)
            {
               cameras.Remove(cam);
               cameras.Insert(old - 1, cam);
            }
         }
      }

      /// <summary>
      /// After Remove the later items shift down by one, so inserting at old+1 places the camera
      /// after its former successor: for [A,B,C], moving A gives [B,A,C]. The last item stays where
      /// it is.
      /// </summary>
      public void MoveChildDown(CPluginListItem child)
      {
         Camera cam = child.Tag as Camera;

         if (cameras.Contains(cam))
         {
            int old = cameras.IndexOf(cam);
            if (old + 1 < cameras.Count)
            {
               cameras.Remove(cam);
               cameras.Insert(old + 1, cam);
            }
         }
      }

      public void OnSelectNode(CGridFields fields)
      {
         fields.HelpTopic = "/html/index.html";
      }

      public void OnGridChanged()
      {
      }

      public bool CanAddChilds()
      {
         return true;
      }

      public bool CanDeleteChilds()
      {
         // Deleting is offered only while at least one camera exists.
         return cameras.Count > 0;
      }

      public bool CanMoveChilds()
      {
         return true;
      }


      /// <summary>
      /// fieldID is read as decimal digits: the last digit must be 4, the tens digit is the button
      /// index and the rest is the camera ID, so 1234 means camera 12, button 3. A negative fieldID
      /// never has remainder 4, so only positive IDs pass. A tens digit of 6 to 9 is refused.
      /// </summary>
      public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID)
      {
         if ((fieldID % 10) == 4 && item != null)
         {
            int cam_id = fieldID / 100;

            // Returns the answer for the first camera with a matching ID.
            foreach (Camera cam in cameras)
            {
               if (cam.ID == cam_id)
               {
                  int btn_id = (fieldID / 10) % 10;

                  if (btn_id >= 0 && btn_id < 6)
                     return cam.Buttons[btn_id].ko.CanDrop(item);
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Uses the same fieldID decoding as CanDrop and stores the dropped item's ID in the button's
      /// ko. It does not stop at the first match, so every camera with that ID is updated.
      /// </summary>
      public void DropOverGrid(CHsBase item, int fieldID)
      {
         if ((fieldID % 10) == 4 && item != null)
         {
            int cam_id = fieldID / 100;

            foreach (Camera cam in cameras)
            {
               if (cam.ID == cam_id)
               {
                  int btn_id = (fieldID / 10) % 10;

                  if (btn_id >= 0 && btn_id < 6)
                     cam.Buttons[btn_id].ko.SetID(item.ID);
               }
            }
         }
      }

      /// <summary>
      /// Items dropped on the list never create a child.
      /// </summary>
      public CPluginListItem DropOverList(CHsBase item)
      {
         return null;
      }
      #endregion
   }
}
