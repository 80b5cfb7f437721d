/*
 * Edits one Channel's title, URL and refresh interval in a popup. run builds the header, two input
 * fields, a read-only interval field with left and right click areas, and delete, OK and escape
 * click areas. Each click area reports back through onKeyUp with one of the _susp codes. show must
 * follow run: it copies the channel's values into the fields and selects the matching interval
 * entry. OK writes the edits back into that same Channel object and passes it to the OnEditOkay
 * callback with a flag telling whether delete was pressed; escape only calls OnEditAbort.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Selsatia.Common.L10N;
using dalnetix;

namespace hs_client_feedReader
{
    public sealed class CPopupChannelEdit : CAlphaPopupBase, ILocalizable
    {
        /// <summary>
        /// Codes passed to CPopupClickArea.create in run and switched on in onKeyUp.
        /// </summary>
        private const int _susp_okay = 1;
        private const int _susp_escape = 2;
        private const int _susp_int_prev = 5;
        private const int _susp_int_next = 6;
        private const int _susp_delete = 7;

        private CAlphaPopupHeader header;
        private CAlphaPopupField fieldCaption;
        private CAlphaPopupField fieldUrl;
        private CAlphaPopupField fieldInterval;
        private CPopupClickArea fieldInterval_left;
        private CPopupClickArea fieldInterval_right;
        private CPopupClickArea clickOk;
        private CPopupClickArea clickEsc;
        private CPopupClickArea clickDelete;

        /// <summary>
        /// Shared instance, created on the first read of Item and reused afterwards.
        /// </summary>
        private static CPopupChannelEdit item;

        public static CPopupChannelEdit Item
        {
            get
            {
                if (item == null)
                    item = new CPopupChannelEdit();

                return item;
            }
        }

        /// <summary>
        /// Set through OnEditOkay and receives the edited channel plus the cancelation flag; after
        /// clear it is null and finish skips the call.
        /// </summary>
        private Action<Channel, bool> onOkay;

        private Action onAbort;
        private Channel channel;
        /// <summary>
        /// Set when the delete area is pressed during the current show and reset by show. It
        /// reaches the caller only through onOkay, so a delete takes effect only when OK follows
        /// it.
        /// </summary>
        private bool cancelation;

        /// <summary>
        /// Refresh periods in minutes, in ascending order, with Time 0 first; Channel.NextFetchTime
        /// treats an interval of 0 as no timed refetching. The displayed text is the translated
        /// Name.
        /// </summary>
        private static List<Interval> intervals = new List<Interval>(8)
        {
            new Interval("#timeout_off", 0),
            new Interval("#timeout_1min", 1),
            new Interval("#timeout_5min", 5),
            new Interval("#timeout_10min", 10),
            new Interval("#timeout_15min", 15),
            new Interval("#timeout_30min", 30),
            new Interval("#timeout_45min", 45),
            new Interval("#timeout_1h", 60)
        };

        /// <summary>
        /// Index into intervals for the entry shown; show and the arrow handlers keep it within
        /// 0..Count-1.
        /// </summary>
        private int intervalPos;

        /// <summary>
        /// Builds the predicate for Find that matches an exact minute count; a value not in the
        /// list, such as 20, matches nothing.
        /// </summary>
        private static Predicate<Interval> ByTime(int value)
        {
            return interval => interval.Time == value;
        }

        internal Action<Channel, bool> OnEditOkay { set => onOkay = value; }
        internal Action OnEditAbort { set => onAbort = value; }

        public CPopupChannelEdit() { }

        /// <summary>
        /// Must come before show, Localize or clear use the fields. Any exception is logged and
        /// swallowed, which can leave later fields null.
        /// </summary>
        public void run(Canvas display)
        {
            try
            {
                base.run(display);

                header = new CAlphaPopupHeader(_defaultHeaderData);
                header.run(this);
                header._title = "#1-13_channel_caption";
                header._hint = "#1-13_channel_url";

                fieldCaption = myInputList.createInputField(InputFieldData[0]);
                fieldCaption._caption = "#1-13_channel_caption";
                fieldCaption._isPassword = false;

                fieldUrl = myInputList.createInputField(InputFieldData[1]);
                fieldUrl._caption = "#1-13_channel_url";

                fieldInterval = myInputList.createInputField(ListFieldData[2]);
                fieldInterval._caption = "#1-13_channel_refresh";
                fieldInterval._focus = false;
                fieldInterval._isDisabled = true;
                fieldInterval._textAlign = 1;

                // The last argument is the code that onKeyUp later switches on for that area.
                fieldInterval_left = CPopupClickArea.create(this, ClickFieldData[2, 0], this, _susp_int_prev);
                fieldInterval_right = CPopupClickArea.create(this, ClickFieldData[2, 1], this, _susp_int_next);
                clickDelete = CPopupClickArea.create(this, ClickButtonData[3, 0], this, _susp_delete);
                clickDelete._text = "#1-13_channel_remove";

                clickOk = CPopupClickArea.create(this, _defaultClickOkData, this, _susp_okay);
                clickEsc = CPopupClickArea.create(this, _defaultClickEscData, this, _susp_escape);

                // Fills the interval field's text, so it relies on fieldInterval having been
                // created above.
                Localize();
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Re-translates the current interval's name; it throws if run has not yet created
        /// fieldInterval.
        /// </summary>
        public void Localize()
        {
            fieldInterval._value = intervals[intervalPos].ToString();
        }

        /// <summary>
        /// Each child is cleared and dropped only if present, so a second call, or a call after a
        /// partly failed run, skips the missing parts. Callbacks are dropped as well, so OnEditOkay
        /// and OnEditAbort must be set again before the next use; intervalPos keeps its value.
        /// </summary>
        public void clear()
        {
            try
            {
                base.clear();

                if (header != null)
                {
                    header.clear();
                    header = null;
                }

                if (fieldCaption != null)
                {
                    fieldCaption.clear();
                    fieldCaption = null;
                }

                if (fieldUrl != null)
                {
                    fieldUrl.clear();
                    fieldUrl = null;
                }

                if (fieldInterval != null)
                {
                    fieldInterval.clear();
                    fieldInterval = null;
                }

                if (fieldInterval_left != null)
                {
                    fieldInterval_left.clear();
                    fieldInterval_left = null;
                }

                if (fieldInterval_right != null)
                {
                    fieldInterval_right.clear();
                    fieldInterval_right = null;
                }

                if (clickOk != null)
                {
                    clickOk.clear();
                    clickOk = null;
                }

                if (clickEsc != null)
                {
                    clickEsc.clear();
                    clickEsc = null;
                }

                if (clickDelete != null)
                {
                    clickDelete.clear();
                    clickDelete = null;
                }

                channel = null;

                onAbort = null;
                onOkay = null;
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Requires run first and a non-null channel. The reference is kept, not copied, and finish
        /// later writes into it.
        /// </summary>
        public void show(Channel channel)
        {
            base.show();
            this.channel = channel;

            cancelation = false;
            intervalPos = 0;

            fieldCaption._value = channel.Title;
            fieldUrl._value = channel.Url;

            // Find returns null when no entry matches channel.Interval, and IndexOf(null) then
            // gives -1, which falls back to 0. Example: Interval 15 maps to index 4, while
            // Interval 20 maps to index 0.
            var interval = intervals.Find(ByTime(channel.Interval));
            intervalPos = intervals.IndexOf(interval);
            if (intervalPos < 0)
                intervalPos = 0;

            AdjustInterval();
        }

        /// <summary>
        /// Only primary key-ups are handled. Codes other than the five constants are ignored, and
        /// exceptions are logged, not rethrown.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            try
            {
                if (isPrimary)
                {
                    switch (key)
                    {
                        case _susp_okay:
                            finish();
                            break;
                        
                        case _susp_escape:
                            abort();
                            break;
                        
                        case _susp_int_prev:
                            onPreviousInterval();
                            break;
                        
                        case _susp_int_next:
                            onNextInterval();
                            break;

                        case _susp_delete:
                            OnCancelation();
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Writes the field values straight into the channel given to show, so the caller's object
        /// changes before onOkay runs. After a delete, this stores an empty title, an empty URL and
        /// interval 0.
        /// </summary>
        private void finish()
        {
            channel.Title = fieldCaption._value;
            channel.Url = fieldUrl._value;

            channel.Interval = intervals[intervalPos].Time;
            onOkay?.Invoke(channel, cancelation);
        }

        /// <summary>
        /// Leaves the channel untouched, including any pending delete, because field values are
        /// copied back only in finish.
        /// </summary>
        private void abort()
        {
            onAbort?.Invoke();
        }

        /// <summary>
        /// Clamps at the first entry instead of wrapping: at index 0 it stays at 0.
        /// </summary>
        private void onPreviousInterval()
        {
            intervalPos--;
            if (intervalPos < 0)
                intervalPos = 0;

            AdjustInterval();
        }

        /// <summary>
        /// Clamps at the last entry: with eight entries, the index stays at 7.
        /// </summary>
        private void onNextInterval()
        {
            intervalPos++;
            if (intervalPos >= intervals.Count)
                intervalPos = intervals.Count - 1;

            AdjustInterval();
        }

        /// <summary>
        /// Blanks the fields and selects the first interval, but neither closes the popup nor
        /// notifies anyone. The flag is delivered only when OK is pressed afterwards.
        /// </summary>
        private void OnCancelation()
        {
            fieldCaption._value = string.Empty;
            fieldUrl._value = string.Empty;

            intervalPos = 0;
            fieldInterval._value = intervals[intervalPos].ToString();
            cancelation = true;

            AdjustInterval();
        }

        /// <summary>
        /// Refreshes the displayed text and sets _secState on the arrow that can move no further:
        /// the left arrow at index 0, the right arrow at the last index.
        /// </summary>
        private void AdjustInterval()
        {
            fieldInterval._value = intervals[intervalPos].ToString();
            fieldInterval_left._secState = intervalPos <= 0;
            fieldInterval_right._secState = intervalPos >= intervals.Count - 1;
        }

        /// <summary>
        /// Pairs a translatable name key with a minute count; neither can change after
        /// construction.
        /// </summary>
        public sealed class Interval
        {
            public Interval(string name, int time)
            {
                Time = time;
                Name = name;
            }

            public string Name { get; private set; }
            public int Time { get; private set; }

            public override string ToString() => CTranslate.translate(Name);
        }
    }
}
