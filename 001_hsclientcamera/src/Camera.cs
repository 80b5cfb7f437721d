/*
 * Holds one camera's settings, read from a project XML element, and picks which image decoder and
 * URL are active for the current view. OnProjectData reads the caption, JPEG and MJPEG URLs,
 * credentials, certificate settings, refresh rates and up to six command buttons. It then calls
 * CreateDecoder to build the decoders and SwitchDecoder to choose the active one. That order
 * matters, because SwitchDecoder only assigns from the jpegDecoder and mjpegDecoder fields that
 * CreateDecoder fills. Views call SwitchDecoder again when the mode changes, and Clear stops the
 * active decoder.
 */
using System;
using System.Net;
using System.Xml;
using hs_client_camera.Decoder;
using dalnetix;
using dalnetix.Media;
using dalnetix.Net;
using dalnetix.Net.Util;
using dalnetix.Security;
using dalnetix.UI;
using dalnetix.UI.Panel;

namespace hs_client_camera
{
  internal class Camera
  {
    internal Camera(int index)
    {
      this.Index = index;
      // Default refresh of 40; the fullscreen refresh rate read later can only raise this value.
      refresh = 40;
    }

    internal int ID { get; private set; }
    internal int Index { get; private set; }

    #region Properties

    #region Decoder

    /// <summary>
    /// The decoder currently in use; SwitchDecoder points it at jpegDecoder or mjpegDecoder.
    /// </summary>
    private IDecoder decoder;
    private IDecoder jpegDecoder;
    private IDecoder mjpegDecoder;

    internal IDecoder Decoder
    {
      get
      {
        if (decoder == null)
        {
          CreateDecoder();
        }
        return decoder;
      }
    }

    private VideoCodec codec;

    internal VideoCodec Codec
    {
      get { return codec; }
    }

    private ICredentials credentials;
    private AuthenticationType authenticationType;
    private CertificatePolicy certificatePolicy;
    private string fingerprint;

    private int refresh;
    private int fastRefresh;
    private int slowRefresh;

    internal int Refresh
    {
      get { return refresh; }
    }

    #endregion Decoder

    #region Uri

    private Uri jpgUriFull;
    private Uri jpgUriQuad;
    private Uri jpgUriMulti;

    private Uri mjpgUriFull;
    private Uri mjpgUriQuad;

    internal Uri Uri { get; private set; }

    #endregion Uri

    internal string Caption { get; private set; }

    internal Command[] Commands { get; private set; }

    #endregion Properties

    #region Decoder/Server Communication

    internal void OnProjectData(XmlReader xml, string l10nPrefix)
    {
      xml.MoveToContent();
      if (xml.HasAttributes)
      {
        // L10N
        int id;
        // A missing or non-numeric id leaves ID at 0.
        if (int.TryParse(xml.GetAttribute("id"), out id))
        {
          ID = id;
        }
        Caption = xml.GetAttribute("titel");

        if (CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(Caption))
        {
          // With localization on, a non-empty caption is replaced by a lookup key; for example
          // prefix "cam." and ID 3 give "cam.3.caption".
          Caption = l10nPrefix + ID + ".caption";
        }

        #region Uri, credentials
        string url = xml.GetAttribute("url-jpg");
        string mjpegUrl = xml.GetAttribute("url-mjpg");
        if (!string.IsNullOrEmpty(url))
        {
          try
          {
            // The Mvu layout swaps the fullscreen and quadrant parameters, so "full" uses the
            // quadrant query and "quad" uses the fullscreen one.
            if (CQuadEnvironment._item.Layout != Layout.Mvu)
            {
              jpgUriFull = new Uri(url + xml.GetAttribute("parameter-jpeg-fullscreen"));
              jpgUriQuad = new Uri(url + xml.GetAttribute("parameter-jpeg-quadrant"));
              jpgUriMulti = new Uri(url + xml.GetAttribute("parameter-jpeg-multiview"));
            }
            else
            {
              jpgUriFull = new Uri(url + xml.GetAttribute("parameter-jpeg-quadrant"));
              jpgUriQuad = new Uri(url + xml.GetAttribute("parameter-jpeg-fullscreen"));
              jpgUriMulti = new Uri(url + xml.GetAttribute("parameter-jpeg-multiview"));
            }

            // The quadrant URI is the reference for building credentials below; SwitchDecoder
            // replaces it afterwards.
            Uri = jpgUriQuad;

            // A missing or unknown codec leaves codec at its default value. MJPEG URIs are built
            // only for codecs at or above Mjpeg.
            Enum.TryParse(xml.GetAttribute("codec"), out codec);
            if (codec >= VideoCodec.Mjpeg)
            {
              mjpgUriFull = new Uri(mjpegUrl + xml.GetAttribute("parameter-mjpeg-fullscreen"));
              mjpgUriQuad = new Uri(mjpegUrl + xml.GetAttribute("parameter-mjpeg-quadrant"));
            }

            Enum.TryParse(xml.GetAttribute("auth-type"), out authenticationType);
            switch (authenticationType)
            {
              case AuthenticationType.Anonymous:
                credentials = NetUtils.CreateCredentials(Uri, "anonymous", null, false, authenticationType.ToString());
                break;
              case AuthenticationType.Basic:
              case AuthenticationType.NTLM:
                string username = xml.GetAttribute("usr");
                string password = xml.GetAttribute("pwd");
                credentials = NetUtils.CreateCredentials(Uri, username, password, false, authenticationType.ToString());
                break;
              default:
                // With no auth-type, credentials come from user info embedded in the URI, and only
                // when it splits into exactly "user:password".
                if (!string.IsNullOrEmpty(Uri.UserInfo))
                {
                  var userInfo = Uri.UserInfo.Split(':');
                  if (userInfo.Length == 2)
                  {
                    credentials = new NetworkCredential(userInfo[0], userInfo[1]);
                  }
                }
                break;
            }

            Enum.TryParse(xml.GetAttribute("certPolicy"), out certificatePolicy);
            fingerprint = xml.GetAttribute("fingerprint");
          }
          catch (UriFormatException exc) { CLog.logError(GetType().FullName, string.Format("URL [{0}]", Uri), exc); }
        }
        #endregion Uri, credentials

        #region Refresh rates

        int tmp = 0;
        if (int.TryParse(xml.GetAttribute("refreshrate-fullscreen"), out tmp))
        {
          // Values below the current refresh are ignored; starting from 40, an attribute of 25
          // keeps 40 and 100 sets 100.
          if (tmp >= refresh)
          {
            refresh = tmp;
          }
        }
        if (int.TryParse(xml.GetAttribute("refreshrate-multiview"), out tmp))
        {
          // If the attribute is missing, slowRefresh stays 0, and multi-view then uses a refresh
          // of 0.
          slowRefresh = tmp;
        }
        // Remembers the single-view rate so SwitchDecoder can restore it after multi-view has set
        // refresh to slowRefresh.
        fastRefresh = refresh;

        #endregion Refresh rates
      }

      // Create decoder
      CreateDecoder();
      // Set initial Uri
      SwitchDecoder(Mode.None, false);

      // Parse commands
      if (!xml.IsEmptyElement)
      {
        while (xml.Read())
        {
          switch (xml.NodeType)
          {
            case XmlNodeType.Element:
              switch (xml.Name)
              {
                case "cmd":
                  string pos = xml.GetAttribute("pos");
                  if (pos != null)
                  {
                    // int.Parse throws on a non-numeric pos; only positions 1 to 6 are kept,
                    // stored at index pos-1, and a later duplicate overwrites the earlier one.
                    int p = int.Parse(pos);
                    if (p >= 1 && p <= 6)
                    {
                      // The array is created on the first valid command, so Commands stays null
                      // for a camera without commands.
                      if (Commands == null)
                      {
                        Commands = new Command[6];
                      }

                      // ReadSubtree limits the Command to this cmd element; disposing it moves the
                      // outer reader past the element.
                      using (var subtree = xml.ReadSubtree())
                      {
                        var command = new Command(subtree);
                        Commands[p - 1] = command;

                        if (CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(command.Text))
                        {
                          // Key format is prefix, ID, zero-based position: prefix "cam.", ID 3,
                          // pos 2 give "cam.3.1.button".
                          command.Text = l10nPrefix + ID + "." + (p - 1) + ".button";
                        }
                      }
                    }
                  }
                  break;
              }
              break;
          }
        }
      }
    }

    internal void Clear()
    {
      if (decoder != null)
      {
        decoder.Stop();
      }
    }

    public override string ToString()
    {
      // Caption is translated and the URI has its credentials stripped before logging.
      return string.Format("{0} [{1}] [{2}]", dalnetix.CTranslate.translate(Caption), this.GetCleanUri(), refresh);
    }

    private void CreateDecoder()
    {
      switch (codec)
      {
        case VideoCodec.Jpeg:
        default:
          // For JPEG the decoder is built with the current Uri and refresh value.
          jpegDecoder = new JpegDecoder(ID, Uri, credentials, certificatePolicy, fingerprint, refresh);
          break;
        case VideoCodec.Mjpeg:
          // MJPEG cameras get both decoders: the MJPEG one for single view and a JPEG one on the
          // quadrant URI for multi-view.
          mjpegDecoder = new MjpegDecoder(ID, mjpgUriFull, credentials, certificatePolicy, fingerprint);
          jpegDecoder = new JpegDecoder(ID, jpgUriQuad, credentials, certificatePolicy, fingerprint, refresh);
          break;
      }
    }

    internal bool SwitchDecoder(Mode mode, bool isMultiView)
    {
      var prevDecoder = decoder;

      // Did we have anything in multi view?
      if (isMultiView)
      {
        decoder = jpegDecoder;
        // Multi-view always uses the JPEG decoder at the slow rate; Quad mode picks the multiview
        // URI, otherwise the quadrant URI.
        Uri = (mode == Mode.Quad ? jpgUriMulti : jpgUriQuad);
        refresh = slowRefresh;
      }
      else
      {
        // Codecs other than Jpeg and Mjpeg leave decoder as it was.
        switch (codec)
        {
          case VideoCodec.Jpeg:
            decoder = jpegDecoder;
            Uri = (mode == Mode.Quad ? jpgUriQuad : jpgUriFull);
            break;
          case VideoCodec.Mjpeg:
            decoder = mjpegDecoder;
            Uri = (mode == Mode.Quad ? mjpgUriQuad : mjpgUriFull);
            break;
        }
        refresh = fastRefresh;
      }

      // If decoder has changed
      return !decoder.Equals(prevDecoder);
    }

    #endregion Decoder/Server Communication
  }
}
