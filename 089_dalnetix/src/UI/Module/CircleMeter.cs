/*
 * Draws a round gauge as a click area: a scale icon, an indicator icon that rotates, a value text
 * and an optional info text. Data holds the parsed XML parts and an optional Configuration with
 * the angle limits, value limits and animation settings. Instrument maps a value to an angle on an
 * arc that runs clockwise from minDegree, past 360/0, up to maxDegree. The constructors build the
 * Instrument, run creates the visuals from Data, Move formats the value and rotates the indicator
 * between the old and new angles, and clear releases the visuals before the base area is cleared.
 */
using dalnetix.Data;
using dalnetix.UI.Panel;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Module
{
	public sealed class CircleMeter : CBaseClickArea
	{
		#region STATIC_MEMBERS

		private static Data defaultData;

		#endregion

		#region MEMBERS

		private Data data;

		private CMutableIconVector scaleIcon;

		private CMutableIconVector indicator;

		private CText infoText;

		private CText valueText;

		private Instrument instrument;

		#endregion

		public CircleMeter() { }

		/// <summary>
		/// Without a configuration element, the default Instrument covers values 0 to 10 over 270
		/// to 90 degrees, which differs from Configuration's own default value range of 0 to 100.
		/// </summary>
		public CircleMeter(Data data) : base(data)
		{
			this.data = data;
			if (data.Configuration != null)
			{
				instrument = new Instrument(data.Configuration.MinDegree, data.Configuration.MaxDegree, data.Configuration.MinValue, data.Configuration.MaxValue);
			}
			else
			{
				instrument = new Instrument();
			}
		}

		public CircleMeter(Data data, Configuration configuration) : base(data)
		{
			this.data = data;
			if (configuration != null)
			{
				// The configuration is written into the passed Data object itself, so any other
				// holder of that same Data sees the change.
				this.data.Configuration = configuration;
				instrument = new Instrument(configuration.MinDegree, configuration.MaxDegree, configuration.MinValue, configuration.MaxValue);
			}
			else
			{
				instrument = new Instrument();
			}
		}

		/// <summary>
		/// Only the Instrument uses these limits; run still takes its animation settings from
		/// data.Configuration.
		/// </summary>
		public CircleMeter(Data data, Double minDegree, Double maxDegree, Int32 minValue, Int32 maxValue) : base(data)
		{
			this.data = data;
			instrument = new Instrument(minDegree, maxDegree, minValue, maxValue);
		}

		#region PROPERTIES

		public Instrument Meter
		{
			get { return instrument; }
		}

		public CMutableIconVector Indicator
		{
			get { return indicator; }
		}

		public String DatumPattern { get; set; }

		public String Info
		{
			get { return infoText == null ? null : infoText._text; }
			set
			{
				if (infoText != null)
				{
					infoText._text = value;
				}
			}
		}

		public override Boolean? Active
		{
			get { return base.Active; }
			// A null value counts as active. IsEnabled is set to true in both states, and only the
			// icons switch to their inactive variants.
			set
			{
				base.Active = value;
				IsEnabled = true;
				var active = value != null ? value.Value : true;
				if (scaleIcon != null)
				{
					scaleIcon._icon = active ? data.ScaleData._icon : data.ScaleInactiveIcon;
				}

				if (indicator != null)
				{
					indicator._icon = active ? data.IndicatorData._icon : data.IndicatorInactiveIcon;
				}
			}
		}

		#endregion

		#region INTERFACE

		public static void LoadDesignData(XmlReader xml)
		{
			if (defaultData == null)
			{
				defaultData = new Data(xml);
			}
		}

		#endregion

		public override void SetData(IData data)
		{
			// A Data of any other type yields null here. The Instrument is not rebuilt from the
			// new data.
			this.data = data as Data;
		}

		public override void run(Action<Point> action)
		{
			base.run(action);
			try
			{
				scaleIcon = CMutableIconVector.create(data.ScaleData, this);
				indicator = CMutableIconVector.create(data.IndicatorData, this);

				// Without a configuration, the indicator keeps the animation settings that
				// CMutableIconVector.create gave it.
				if (data.Configuration != null)
				{
					indicator.AccelerationRatio = data.Configuration.AccelerationRatio;
					indicator.DecelerationRatio = data.Configuration.DecelerationRatio;
					indicator.AnimationDuration = data.Configuration.AnimationDuration;
				}

				valueText = CText.create(data.ValueData, this);

				if (data.InfoData != null)
				{
					infoText = CText.create(data.InfoData, this);

				}
			}
			catch (Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
		}

		public override void clear()
		{
			try
			{
				if (scaleIcon != null)
				{
					scaleIcon.clear();
					scaleIcon = null;
				}

				if (indicator != null)
				{
					indicator.clear();
					indicator = null;
				}

				if (infoText != null)
				{
					infoText.clear();
					infoText = null;
				}

				if (valueText != null)
				{
					valueText.clear();
					valueText = null;
				}
			}
			catch (Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
			finally
			{
				base.clear();
			}
		}

		public void Move(Double value)
		{
			// Double.Equals treats NaN as equal to NaN, unlike ==, so this check does catch NaN
			// input.
			if (value.Equals(Double.NaN))
			{
				return;
			}

			try
			{
				// The text is updated before the angle is checked, so a value whose angle is NaN
				// still shows its number. A null DatumPattern makes String.Format throw, which the
				// catch below logs.
				valueText._text = String.Format(DatumPattern, value);
				var oldDegree = instrument.Degree;
				var newDegree = instrument.Convert(value);
				if (oldDegree.Equals(Double.NaN) || newDegree.Equals(Double.NaN))
				{
					return;
				}

				// For example, moving from 306 to 36 degrees becomes 306 to 396, so the indicator
				// passes through 0 instead of sweeping back across the unused gap of the dial.
				newDegree = instrument.Calculate(oldDegree, newDegree);
				indicator.Rotate((Single)oldDegree, (Single)newDegree);
			}
			catch (Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
		}

		/// <summary>
		/// run must already have created both icons.
		/// </summary>
		public void Scale(Single scale)
		{
			scaleIcon.Scale(scale);
			indicator.Scale(scale);
		}

		#region NESTED_CLASSES

		public sealed class Configuration
		{
			#region MEMBERS

			private Double accelerationRatio;

			private Double decelerationRatio;

			private Single minDegree;

			private Single maxDegree;

			private Int32 minValue;

			private Int32 maxValue;

			private Int32 animationDuration;

			#endregion

			public Configuration(XmlReader xml)
			{
				LoadData(xml);
			}

			public Configuration(Single minDegree, Single maxDegree, Int32 minValue, Int32 maxValue, Double accelerationRatio, Double decelerationRatio, Int32 animationDuration)
			{
				this.minDegree = minDegree;
				this.maxDegree = maxDegree;
				this.minValue = minValue;
				this.maxValue = maxValue;
				this.accelerationRatio = accelerationRatio;
				this.decelerationRatio = decelerationRatio;
				this.animationDuration = animationDuration;
			}

			#region PROPERTIES

			public Single MinDegree
			{
				get { return minDegree; }
			}

			public Single MaxDegree
			{
				get { return maxDegree; }
			}

			public Int32 MinValue
			{
				get { return minValue; }
			}

			public Int32 MaxValue
			{
				get { return maxValue; }
			}

			public Double AccelerationRatio
			{
				get { return accelerationRatio; }
			}

			public Double DecelerationRatio
			{
				get { return decelerationRatio; }
			}

			public Int32 AnimationDuration
			{
				get { return animationDuration; }
			}

			#endregion

			private void LoadData(XmlReader xml)
			{
				xml.MoveToContent();
				// The attributes are read only when the reader lands on an element; otherwise
				// every field stays at its type default.
				if (xml.NodeType == XmlNodeType.Element)
				{
					// The degree and value attributes are parsed with the current culture. The two
					// ratios below use the invariant culture, so "0.3" parses as 0.3 on any
					// locale.
					if (!Single.TryParse(xml.GetAttribute("minDegree"), out minDegree))
					{
						minDegree = 270;
					}

					if (!Single.TryParse(xml.GetAttribute("maxDegree"), out maxDegree))
					{
						maxDegree = 90;
					}

					if (!Int32.TryParse(xml.GetAttribute("minValue"), out minValue))
					{
						minValue = 0;
					}

					if (!Int32.TryParse(xml.GetAttribute("maxValue"), out maxValue))
					{
						maxValue = 100;
					}

					if (!Double.TryParse(xml.GetAttribute("accelerationRatio"), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out accelerationRatio))
					{
						accelerationRatio = .5d;
					}

					if (!Double.TryParse(xml.GetAttribute("decelerationRatio"), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out decelerationRatio))
					{
						decelerationRatio = .5d;
					}

					if (!Int32.TryParse(xml.GetAttribute("animationDuration"), out animationDuration))
					{
						animationDuration = 250;
					}
				}
			}
		}

		public sealed class Data : CBaseClickArea.Data
		{
			public Data(XmlReader xml) : base(xml)
			{
			}

			public Configuration Configuration { get; internal set; }

			public CIconVectorData ScaleData { get; private set; }

			public String ScaleInactiveIcon { get; private set; }

			public CIconVectorData IndicatorData { get; private set; }

			public String IndicatorInactiveIcon { get; private set; }

			public CTextData InfoData { get; private set; }

			public CTextData ValueData { get; private set; }

			protected override void LoadDataAdditions(XmlReader xml)
			{
				while (xml.Read())
				{
					switch (xml.NodeType)
					{
						case XmlNodeType.Element:
							switch (xml.Name)
							{
								case "configuration":
									// A subtree reader confines Configuration to this element.
									// Disposing it leaves the outer reader at the element's end,
									// so the loop resumes after it.
									using (var subXml = xml.ReadSubtree())
									{
										Configuration = new Configuration(subXml);
									}
									break;
								case "scale":
									// The inactive icon name is taken from the element's
									// attributes before the reader is handed to the icon data.
									ScaleInactiveIcon = xml.GetAttribute("ico_inactive");
									ScaleData = new CIconVectorData(xml);
									break;
								case "indicator":
									IndicatorInactiveIcon = xml.GetAttribute("ico_inactive");
									IndicatorData = new CIconVectorData(xml);
									break;
								case "info":
									InfoData = new CTextData(xml);
									break;
								case "value":
									ValueData = new CTextData(xml);
									break;
							}
							break;
					}
				}
			}
		}

		public sealed class Instrument
		{
			#region MEMBERS

			private Double value;

			private Double degree;

			private Double minDegree;

			private Double maxDegree;

			private Double range;

			private Double offset;

			private Double step;

			private Int32 steps;

			private Boolean signed;

			#endregion

			public Instrument() :
				this(270, 90, 0, 10)
			{
			}

			public Instrument(Double minDegree, Double maxDegree, Int32 minValue, Int32 maxValue)
			{
				Initialize(minDegree, maxDegree);
				Calibrate(minValue, maxValue);
			}

			#region PROPERTIES

			public Double Value
			{
				get { return value; }
			}

			public Double Degree
			{
				get { return degree; }
			}

			public Double Range
			{
				get { return range; }
			}

			public Int32 Steps
			{
				get { return steps; }
			}

			public Double Step
			{
				get { return step; }
			}

			#endregion

			#region INTERFACE

			/// <summary>
			/// Relies on range, which Initialize sets first. For values 0..10 over a range of 180,
			/// steps is 10 and step is 18 degrees per unit. When minValue equals maxValue, steps is
			/// 0 and step becomes infinity; Convert then returns NaN (0 × infinity), which Move
			/// skips.
			/// </summary>
			public void Calibrate(Int32 minValue, Int32 maxValue)
			{
				offset = -minValue;
				signed = minValue < 0d;
				steps = minValue * -1 + maxValue;
				step = range / steps;
			}

			/// <summary>
			/// Values are shifted by offset and clamped to 0..steps, then wrapped below 360. With
			/// minDegree 270 and step 18: value 2 gives 306, value 5 gives 360 and so 0, and value
			/// 10 gives 450 and so 90.
			/// </summary>
			public Double Convert(Double value)
			{
				this.value = value;
				if (this.value.Equals(Double.NaN))
				{
					this.degree = minDegree;
				}
				else
				{
					value += offset;
					if (value < 0)
					{
						value = 0d;
					}
					else if (value > steps)
					{
						value = steps;
					}

					var degree = minDegree + value * step;
					this.degree = degree >= 360d ? degree - 360d : degree;
				}

				return this.degree;
			}

			/// <summary>
			/// Applies when minDegree lies above maxDegree, as with the 270/90 defaults. Moving
			/// from the upper part (at or above minDegree) into the lower part adds 360; moving
			/// from the lower part into the upper part subtracts 360, so 36 to 306 becomes 36 to
			/// -54.
			/// </summary>
			public Double Calculate(Double oldDegree, Double newDegree)
			{
				if (oldDegree >= minDegree && newDegree <= maxDegree)
				{
					return newDegree + 360d;
				}
				else if (oldDegree < minDegree && newDegree > maxDegree)
				{
					return newDegree - 360d;
				}
				else
				{
					return newDegree;
				}
			}

			#endregion

			private void Initialize(Double minDegree, Double maxDegree)
			{
				this.minDegree = minDegree;
				this.maxDegree = maxDegree;
				this.degree = this.minDegree;
				// With 270 and 90, the range is 360 - 270 + 90 = 180 degrees.
				this.range = 360d - this.minDegree + this.maxDegree;
			}
		}

		#endregion
	}
}
