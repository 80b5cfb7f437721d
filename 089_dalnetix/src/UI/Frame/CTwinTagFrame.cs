/*
 * Adds a second data tag to a tag frame. A derived Configuration reads the tag's ID from the co2
 * or ko2 attribute, and the frame keeps Tag2's value or text updated between OnLoad and Stop.
 */
using System.Xml;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Windows.Media.Effects;

namespace dalnetix.UI.Frame {
	public abstract class CTwinTagFrame : CTagFrame {
		
		public CTwinTagFrame( XmlReader xml ) : base( xml ) {
			// Falls back to a fresh Tag when the configuration is not the twin type.
			var cnf = this.configuration as CTwinTagFrame.Configuration;
			this.Tag2 = (cnf != null) ? cnf.Tag2 : new dalnetix.Data.Tag();
		}

		public dalnetix.Data.Tag Tag2 {
			get;
			set;
		}
		
		protected override void LoadConfigurationData( XmlReader xml ) {
			// The configuration is created only once; an existing one is kept.
			if ( this.configuration == null ) {
				this.configuration = new CTwinTagFrame.Configuration( xml );
			}
		}
		
		protected override void OnLoad( object sender, System.Windows.RoutedEventArgs args ) {
			base.OnLoad( sender, args );
			// Registered after the base load and released in Stop before the base teardown runs.
			this.Tag2.Register( new CQuadEnvironment.DelegateOnTagChanged( this.OnTag2Changed ) );
		}
		
		public override void Stop() {
			this.Tag2.Release( new CQuadEnvironment.DelegateOnTagChanged( this.OnTag2Changed ) );
			base.Stop();
		}
		
		/// <summary>
		/// Notifications for other tag IDs are ignored. An empty text means the change is numeric.
		/// </summary>
		protected virtual void OnTag2Changed( int tagID, double numericValue, string textValue ) {
			if ( tagID != this.Tag2.ID ) {
				return;
			}
			if ( string.IsNullOrEmpty( textValue ) ) {
				this.Tag2.Value = numericValue;
			} else {
				this.Tag2.Text = textValue;
			}
		}
		
		public new class Configuration : CTagFrame.Configuration {
			
			private dalnetix.Data.Tag tag2 = new dalnetix.Data.Tag();
			
			public Configuration( XmlReader xml ) : base( xml ) {
			}

			public dalnetix.Data.Tag Tag2 {
				get {
					return tag2;
				}
			}
			
			public override void LoadData( XmlReader xml ) {
				base.LoadData( xml );
				if ( xml.HasAttributes ) {
					var id2 = 0;
					// co2 is tried first, and ko2 only when co2 is missing or not a number. If
					// neither parses, the ID is 0.
					if ( !int.TryParse( xml.GetAttribute( "co2" ), out id2 ) ) {
						int.TryParse( xml.GetAttribute( "ko2" ), out id2 );
					}
					Tag2.ID = id2;
				}
			}
		}
	}
}
