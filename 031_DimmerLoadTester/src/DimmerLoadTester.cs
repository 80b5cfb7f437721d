/*
 * Windows Forms front end that connects through a USB or IP tunnelling bus interface to the dimmer
 * at the first address typed by the user. It runs three device procedures on background workers: a
 * load auto-test, a leading or trailing current waveform capture, and live driving of a set point
 * for choosing minimum and maximum brightness. Each worker is a polling state machine: it sends a
 * DeviceOperations command, then waits through the shared wait_pending fields until GetPending
 * reports acceptance before taking its next state. Results return to the UI thread through Invoke
 * and are interpreted by DataManager. The GuiState property enables and shows every button and
 * panel, and opens or closes the bus on the idle and auto-test transitions, so handlers change the
 * screen by assigning it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;
using System.Threading;
using System.Text.RegularExpressions;
using Cyteza.Bus.Common.CytezaIp;

namespace DimmerLoadTester
{
    public class DimmerLoadTester : Form
    {
        /// <summary>
        /// Minimum milliseconds between two GetPending polls while a command is waiting; with
        /// set_pending(20, ...) a command is polled at most five times.
        /// </summary>
        int PENDING_DELAY = 700;
        /// <summary>
        /// Set by set_pending and cleared when the device answers or the poll count runs out; while
        /// it is set, the running worker only polls and does not advance its own state machine. All
        /// three state-machine workers share the three wait fields.
        /// </summary>
        bool wait_pending = false;
        /// <summary>
        /// Remaining poll intervals, counted down once per PENDING_DELAY; reaching zero ends the
        /// wait without advancing the state, so the current step is sent again.
        /// </summary>
        int wait_pending_cnt = 0;
        /// <summary>
        /// Channel passed to GetPending during the wait.
        /// </summary>
        int wait_pending_ch = 0;

        /// <summary>
        /// Incremented each time a trailing or leading capture returns inconsistent data and the
        /// test is offered again.
        /// </summary>
        int countTimeLeading = 0;
        int countTimeTrailing = 0;

        /// <summary>
        /// Records which phase the last current capture used; CurrentTestEndEvent reads it to pick
        /// the done state and waveform processing, and the device-count calculation passes it to
        /// GetMaxDevices.
        /// </summary>
        bool _test_current_was_leading = false;

        /// <summary>
        /// Individual addresses parsed from the address text box by validateAddresses; only the
        /// first entry is opened.
        /// </summary>
        List<IndividualAddress> _devices = new List<IndividualAddress>();
        /// <summary>
        /// Command wrapper bound to the open bus; created only after the device passes the support
        /// check in GuiState, and disposed and set to null when returning to idle.
        /// buttonConnect_Click tests it against null to tell whether the connection worked.
        /// </summary>
        DeviceOperations dev = null;

        System.Timers.Timer TimerSetValue = new System.Timers.Timer();

        /// <summary>
        /// Bus connection created on the idle-to-auto-test transition and closed on the way back or
        /// when the form closes.
        /// </summary>
        Bus _bus;

        /// <summary>
        /// USB interfaces listed first in comboBoxIface; the IP discovery results in devicesIP
        /// follow them, so a combo index at or above the USB count selects an IP entry.
        /// </summary>
        UsbConnectorParameters[] ConnectParams;
        DiscoveryResult[] devicesIP;

        /// <summary>
        /// Raw bytes returned by GetResult; written by the load-test or current-test worker and
        /// read on the UI thread by TestEndEvent or CurrentTestEndEvent.
        /// </summary>
        byte[] test_result;

        /// <summary>
        /// Set when the progress worker finishes; the load-test worker holds its result until this
        /// is true, so the result never appears before the progress run has ended.
        /// </summary>
        bool progressBarComplete = false;

        /* test actual state */
        test_load_sts _test_load_sts;
        /// <summary>
        /// State of the current-capture machine; a start handler sets it before the worker runs.
        /// </summary>
        test_current_sts _test_current_sts;
        /// <summary>
        /// State the load-test machine enters once GetPending returns 4; each command step stores
        /// its successor here before waiting.
        /// </summary>
        test_load_sts _test_load_next;

        /// <summary>
        /// State of the live-driving machine, set by the drive buttons and ended through
        /// _need_stop_driving.
        /// </summary>
        rt_driving _rt_driving;
        /// <summary>
        /// Set by the stop button; the driving worker switches to STOP_RT on its next pass that is
        /// not waiting.
        /// </summary>
        bool _need_stop_driving = false;
        /// <summary>
        /// While false, SET_VAL still cycles and waits but sends no value.
        /// </summary>
        bool _driving_on = false;
        /// <summary>
        /// Selects the set-point mirroring in SET_VAL.
        /// </summary>
        bool _driving_leading = false;
        /// <summary>
        /// Set points derived from the two sliders; the slider moved last is copied into
        /// _set_point_for_driving, which SET_VAL sends on every cycle, and
        /// buttonConfirmSelection_Click stores the min and max pair in DataManager.
        /// </summary>
        int _set_point_for_driving_min = 0;
        int _set_point_for_driving_max = 55200;
        int _set_point_for_driving = 0;

        /// <summary>
        /// Screen states; assigning GuiState lays out buttons and panels for the new state, and the
        /// BUSY values lock the controls while a worker runs.
        /// </summary>
        enum gui_state_e
        {
            GUI_IDLE = 0,
            GUI_AUTOTEST,
            GUI_AUTOTEST_BUSY,
            GUI_AUTOTEST_DONE,
            GUI_TEST_TRAILING,
            GUI_TEST_TRAILING_BUSY,
            GUI_TEST_TRAILING_DONE,
            GUI_TEST_LEADING,
            GUI_TEST_LEADING_BUSY,
            GUI_TEST_LEADING_DONE,
            GUI_TEST_BRIGHT,
            GUI_RELAY_BUSY,
            GUI_RELAY_DONE,
            GUI_SHOW_ETS,
        }

        /// <summary>
        /// How a panel helper shows its group: hidden, visible with inputs disabled, or visible and
        /// usable.
        /// </summary>
        enum obj_state
        {
            HIDE = 0,
            DISABLED,
            ENABLED
        }

        /* GUI */
        gui_state_e _guistate;

        #region test_sts Enumeratiom
        /// <summary>
        /// Steps of the load auto-test machine; the READ and GET pairs alternate between sending a
        /// request and reading its answer.
        /// </summary>
        enum test_load_sts
        {
            IDLE = 0,
            START,
            READ_STS,
            GET_STS,
            READ_RESULT,
            GET_RESULT
        }

        /// <summary>
        /// Steps of the current capture: start driving in one phase, set a fixed value, measure,
        /// read and fetch the result, stop driving, then report.
        /// </summary>
        enum test_current_sts
        {
            TC_IDLE = 0,
            TC_START_TRAILING,
            TC_START_LEADING,
            TC_SET_VAL,
            TC_MEASURE_CURRENT,
            TC_READ_RESULT,
            TC_GET_RESULT,
            TC_QUIT,
            TC_END
        }

        /// <summary>
        /// Steps of the live-driving machine; SET_VAL repeats until a stop is requested.
        /// </summary>
        enum rt_driving
        {
            IDLE = 0,
            START_TRAIL,
            START_LEAD,
            SET_VAL,
            STOP_RT,
            QUIT_RT
        }

        enum read_cfg
        {
            IDLE = 0,
            READ_CFG,
            GET_CFG,
            PRINT_CFG
        }

        enum write_cfg
        {
            IDLE = 0,
            PARSE_CFG,
            LOAD_CFG,
            WRITE_CFG,
            QUIT_WRITE_CFG
        }
        #endregion

        #region Variables
        /// <summary>
        /// Zero-based channel index from comboBoxChannel, refreshed by get_ch before each device
        /// operation; 0 is CH1, up to 3 for CH4 on four-channel devices.
        /// </summary>
        int _ch = 0;
        System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Builds the form, fills the channel list with CH1 and CH2 (isDeviceSupported adds more
        /// for a four-channel device), lays out the idle screen and lists interfaces. Channel
        /// selection stays disabled until a connection succeeds.
        /// </summary>
        public DimmerLoadTester()
        {
            InitializeComponent();

            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            comboBoxChannel.Items.Add("CH1");
            comboBoxChannel.Items.Add("CH2");

            comboBoxChannel.SelectedIndex = 0;
            comboBoxChannel.Enabled = false;

            // The stored state already defaults to idle, so this runs no bus action, only the idle
            // layout.
            GuiState = gui_state_e.GUI_IDLE;
   
            // The list order, USB entries first and then IP results, must match the index split in
            // the GuiState setter. For example, with two USB interfaces and one IP result, index 2
            // selects devicesIP[0].
            ConnectParams = UsbDeviceEnumerator.GetAvailableInterfaces();
            DiscoveryClient discClient = new Cyteza.Falcon.ManufacturerSdk.DiscoveryClient();
            devicesIP = discClient.Discover();

            for (int i = 0; i < ConnectParams.Count(); i++)
            {

                // USB interfaces without a preferred address show a placeholder address.
                if (((UsbConnectorParameters)ConnectParams.ElementAt(i)).PreferredAddressToOpen == null)
                {
                    comboBoxIface.Items.Add("Address: -.-.-     Name: " + ((UsbConnectorParameters)ConnectParams.ElementAt(i)).Name);
                }
                else
                {
                    comboBoxIface.Items.Add("Address: " + ((UsbConnectorParameters)ConnectParams.ElementAt(i)).PreferredAddressToOpen + "     Name: " + ((UsbConnectorParameters)ConnectParams.ElementAt(i)).Name);
                }
            }

            comboBoxIface.Items.AddRange(devicesIP);

            // Selects the first interface so that connecting has a default.
            if (comboBoxIface.Items.Count > 0)
            {
                comboBoxIface.SelectedIndex = 0;
            }

            // Offers 1 to 20 as the number of lamps under test; index i stands for i + 1 lamps.
            for (int i = 0; i < 20; i++)
                listBoxNumberOfDevices.Items.Add((i + 1).ToString());
        }

        #region State Machines
        /// <summary>
        /// Starts a wait on a device command: the worker then polls GetPending on chann every
        /// PENDING_DELAY milliseconds. The count is divided by 3 with integer division, so 20 gives
        /// 6; the loop decrements before each poll and stops at zero, giving at most five polls and
        /// ending the wait after six intervals, more than 4.2 seconds, if the device never accepts.
        /// </summary>
        void set_pending(int wait_cnt, int chann)
        {
            wait_pending = true;
            wait_pending_cnt = wait_cnt / 3;
            wait_pending_ch = chann;
        }

        /// <summary>
        /// Runs on the UI thread after the load test: DataManager interprets test_result, and if it
        /// flagged a small load the user may force the other type. Yes turns a resistive result
        /// into capacitive with both phases allowed, or a capacitive one into resistive with
        /// trailing only, and rewrites the result text; any other load type stays as detected. The
        /// warning flag is cleared afterwards so it does not carry into the next test.
        /// </summary>
        private void TestEndEvent()
        {
            DataManager.AutotestProcessResult(test_result, false);
            if (DataManager.small_load_wrng == true)
            {
                //Show Warning
                var result = MessageBox.Show(DataManager.small_load_wrng_string, "Warning", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {//I want to force load detected
                    if (DataManager.load_type == e_load_types.RES)
                    {
                        DataManager.load_type = e_load_types.CAP_BOTH;
                        DataManager.trailing_allowed = true;
                        DataManager.leading_allowed = true;
                        DataManager.TestResult = "Load type: CAPACITIVE LEADING (LED BULBS or LED BALLAST)" + "\r\n";
                    }
                    else
                    {
                        if (DataManager.load_type == e_load_types.CAP_BOTH)
                        {
                            DataManager.load_type = e_load_types.RES;
                            DataManager.trailing_allowed = true;
                            DataManager.leading_allowed = false;
                            DataManager.TestResult = "Load type: RESISTIVE (INCANDESCENT HALOGEN)" + "\r\n";
                        }
                    }
                    textBoxAutoTestResult.Text = DataManager.TestResult;
                }
                else if (result == DialogResult.No)//We do not want to force the type save result
                {
                    textBoxAutoTestResult.Text = DataManager.TestResult;
                }
                DataManager.small_load_wrng = false;
            }
            else
            {
                textBoxAutoTestResult.Text = DataManager.TestResult;
            }

            // Finishing in the done state enables only the phase test buttons the detected type
            // allows.
            textBoxAutoTestWarnings.Text = DataManager.Warnings;
            GuiState = gui_state_e.GUI_AUTOTEST_DONE;
        }

        /// <summary>
        /// Load auto-test state machine, polled in a loop without sleeping. Each request step waits
        /// at least 500 ms after the last action (1000 ms before fetching the result), sends a
        /// command, calls set_pending and names its successor in _test_load_next. The successor is
        /// entered only when GetPending returns 4; if the wait ends otherwise, the state is
        /// unchanged and the same request is sent again. The worker ends after handing the result
        /// to TestEndEvent, or on cancellation.
        /// </summary>
        private void backgroundWorker_TestLoad_DoWork(object sender, DoWorkEventArgs e)
        {

            int newTickCount = 0;
            int oldTickCount = 0;
            while (true)
            {
                // Cancellation from buttonResetTest_Click is seen once per pass.
                if (backgroundWorker_TestLoad.CancellationPending)
                    return;

                if (wait_pending)
                {
                    // oldTickCount times both the pending polls here and the step delays below.
                    newTickCount = Environment.TickCount;
                    if (newTickCount > oldTickCount + PENDING_DELAY)
                    {
                        wait_pending_cnt--;
                        if (wait_pending_cnt == 0)
                        {
                            wait_pending = false;
                        }
                        else
                        {
                            oldTickCount = Environment.TickCount;
                            // Only codes 4 and 0 end the wait early: 4 advances to the stored next
                            // state, 0 ends the wait and leaves the state as it is, and any other
                            // code keeps polling.
                            byte pending = dev.GetPending(wait_pending_ch);
                            if (pending == 4)
                            {
                                _test_load_sts = _test_load_next;
                                wait_pending = false;
                            }

                            if (pending == 0)
                            {
                                wait_pending = false;
                            }
                        }
                    }
                }
                else
                {
                    switch (_test_load_sts)
                    {
                        // START is also reached from IDLE through the default branch, so the first
                        // pass begins the test. Previous results in DataManager are cleared before
                        // the device is asked to start.
                        case test_load_sts.START:
                            DataManager.invalidate();
                            dev.StartTest(_ch);
                            set_pending(20, _ch);
                            newTickCount = oldTickCount = Environment.TickCount;
                            _test_load_next = test_load_sts.READ_STS;
                            break;

                        // READ_STS and GET_STS loop until GetSts returns 2: each accepted READ_STS
                        // leads to a GET_STS read, and any other status goes back to READ_STS.
                        case test_load_sts.READ_STS:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                dev.ReadSts(_ch);
                                set_pending(20, _ch);
                                _test_load_next = test_load_sts.GET_STS;
                            }

                            break;

                        case test_load_sts.GET_STS:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                if (dev.GetSts(_ch) == 2)
                                    _test_load_sts = test_load_sts.READ_RESULT;
                                else
                                    _test_load_sts = test_load_sts.READ_STS;
                            }
                            else
                            {
                                // If the progress run has already finished while a status read is
                                // still pending, the state is reset to START, a message is shown
                                // and the worker ends without a result.
                                if (progressBarComplete)
                                {
                                    _test_load_sts = test_load_sts.START;
                                    MessageBox.Show("ATTENTION : Application crash, close and reopen the application");
                                    return;
                                }
                            }
                            break;

                        case test_load_sts.READ_RESULT:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                dev.ReadResult(_ch);
                                set_pending(20, _ch);
                                _test_load_next = test_load_sts.GET_RESULT;
                            }
                            break;
                        case test_load_sts.GET_RESULT:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 1000)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                // The result is fetched first, then the worker spins until the
                                // progress run has completed before the UI reports it.
                                test_result = dev.GetResult(_ch);

                                while (!progressBarComplete) ;
                                // TestEndEvent touches controls, so it runs on the UI thread
                                // through Invoke, which returns only when it has finished.
                                this.Invoke((MethodInvoker)delegate
                                {
                                    TestEndEvent();
                                });

                                // Leaving the state at START lets the next run begin at once.
                                _test_load_sts = test_load_sts.START;
                                return;
                            }
                            break;
                        // IDLE and any unknown state become START.
                        default:
                            _test_load_sts = test_load_sts.START;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after a current capture. It first moves to the matching done
        /// state, then asks DataManager to process test_result for the phase used. On failure it
        /// returns the screen to the busy layout but re-enables the same test button and reset so
        /// the capture can be retried, and counts the retry. On success it draws the channel's
        /// waveform and shows the peak current.
        /// </summary>
        void CurrentTestEndEvent()
        {
            if (_test_current_was_leading)
                GuiState = gui_state_e.GUI_TEST_LEADING_DONE;
            else
                GuiState = gui_state_e.GUI_TEST_TRAILING_DONE;

            bool show_chart = true;
            if (!DataManager.ProcessWaveform(test_result, _test_current_was_leading))
            {
                show_chart = false;
                MessageBox.Show("The data received are inconsistent, please repeate the test.");
            }
            if (!show_chart)
            {
                if (_test_current_was_leading)
                {
                    GuiState = gui_state_e.GUI_TEST_LEADING_BUSY;
                    buttonTestLeading.Enabled = true;
                    buttonResetTest.Enabled = true;
                    countTimeLeading++;
                }
                else
                {
                    GuiState = gui_state_e.GUI_TEST_TRAILING_BUSY;
                    buttonTestTrailing.Enabled = true;
                    buttonResetTest.Enabled = true;
                    countTimeTrailing++;
                }
            }
            else
            { /* update chart */
                // Each channel gets its own series name and colour, CH1 blue through CH4 orange;
                // any _ch above 2 is drawn as CH4.
                if (_ch == 0)
                {
                    chartWaveform.Series.Add("CH1");//Order important, to color in specific series.
                    chartWaveform.Series["CH1"].ChartType = SeriesChartType.Spline;
                    chartWaveform.Series["CH1"].Color = System.Drawing.Color.Blue;

                    // CalcDoubleVal must run before WaveformD and PeakCurrentD are read; the 80
                    // samples are plotted at x = 1 to 80.
                    DataManager.CalcDoubleVal();
                    for (int i = 0; i < 80; i++)
                    {
                        chartWaveform.Series["CH1"].Points.AddXY(i + 1, DataManager.WaveformD[i]);
                    }

                    // The peak is shown to two decimals, for example 1.2345 becomes 1.23; below
                    // 0.25 the user is told the load may be too small for a reliable result.
                    textBoxPeakCurrentDetected.Text = Math.Round(DataManager.PeakCurrentD, 2).ToString();//Peakdetectedcurrent
                    if (DataManager.PeakCurrentD < 0.25)
                    {
                        MessageBox.Show("THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST");
                    }
                }
                else if (_ch == 1)
                {
                    chartWaveform.Series.Add("CH2");//Order important, to color in specific series.
                    chartWaveform.Series["CH2"].ChartType = SeriesChartType.Spline;
                    chartWaveform.Series["CH2"].Color = System.Drawing.Color.Red;

                    DataManager.CalcDoubleVal();
                    for (int i = 0; i < 80; i++)
                    {
                        chartWaveform.Series["CH2"].Points.AddXY(i + 1, DataManager.WaveformD[i]);
                    }

                    textBoxPeakCurrentDetected.Text = Math.Round(DataManager.PeakCurrentD, 2).ToString();
                    if (DataManager.PeakCurrentD < 0.25)
                    {
                        MessageBox.Show("THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST");
                    }
                }
                else if (_ch == 2)
                {
                    chartWaveform.Series.Add("CH3");//Order important, to color in specific series.
                    chartWaveform.Series["CH3"].ChartType = SeriesChartType.Spline;
                    chartWaveform.Series["CH3"].Color = System.Drawing.Color.Green;

                    DataManager.CalcDoubleVal();
                    for (int i = 0; i < 80; i++)
                    {
                        chartWaveform.Series["CH3"].Points.AddXY(i + 1, DataManager.WaveformD[i]);
                    }

                    textBoxPeakCurrentDetected.Text = Math.Round(DataManager.PeakCurrentD, 2).ToString();
                    if (DataManager.PeakCurrentD < 0.25)
                    {
                        MessageBox.Show("THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST");
                    }
                }
                else /*CH4*/
                {
                    chartWaveform.Series.Add("CH4");//Order important, to color in specific series.
                    chartWaveform.Series["CH4"].ChartType = SeriesChartType.Spline;
                    chartWaveform.Series["CH4"].Color = System.Drawing.Color.Orange;

                    DataManager.CalcDoubleVal();
                    for (int i = 0; i < 80; i++)
                    {
                        chartWaveform.Series["CH4"].Points.AddXY(i + 1, DataManager.WaveformD[i]);
                    }

                    textBoxPeakCurrentDetected.Text = Math.Round(DataManager.PeakCurrentD, 2).ToString();
                    if (DataManager.PeakCurrentD < 0.25)
                    {
                        MessageBox.Show("THE LOAD IS TOO SMALL, THE TEST MAY BE INCONSISTENT. INCREASE THE LOAD FOR A MORE ACCURATE TEST");
                    }
                }
            }
        }

        /// <summary>
        /// Current-capture state machine with the same wait mechanism as the load test, except that
        /// the next state is held in the local after_pending and code 5 also ends a wait without
        /// advancing. It starts driving in trailing (mode 0) or leading (mode 1), sets a fixed
        /// driving value, measures, reads and fetches the result, then stops driving and reports
        /// through CurrentTestEndEvent. Each request step waits at least 500 ms after the previous
        /// action.
        /// </summary>
        private void backgroundWorker_TestCurrent_DoWork(object sender, DoWorkEventArgs e)
        {
            int newTickCount = 0;
            int oldTickCount = 0;
            test_current_sts after_pending = test_current_sts.TC_IDLE;

            while (true)
            {
                if (backgroundWorker_TestLoad.CancellationPending)
                    return;

                if (wait_pending)
                {
                    newTickCount = Environment.TickCount;
                    if (newTickCount > oldTickCount + PENDING_DELAY)
                    {
                        wait_pending_cnt--;
                        if (wait_pending_cnt == 0)
                        {
                            wait_pending = false;
                        }
                        else
                        {
                            oldTickCount = Environment.TickCount;
                            byte pending = dev.GetPending(wait_pending_ch);
                            if (pending == 4)
                            {
                                _test_current_sts = after_pending;
                                wait_pending = false;
                            }
                            else if (pending == 0 || pending == 5)
                            {
                                wait_pending = false;
                            }
                        }
                    }
                }
                else
                {
                    switch (_test_current_sts)
                    {
                        case test_current_sts.TC_START_TRAILING:
                            // Earlier capture data is cleared before driving starts.
                            DataManager.CleanCurrentTestData();
                            dev.StartDriving(_ch, 0);
                            newTickCount = oldTickCount = Environment.TickCount;
                            after_pending = test_current_sts.TC_SET_VAL;
                            set_pending(20, _ch);
                            break;

                        case test_current_sts.TC_START_LEADING:
                            DataManager.CleanCurrentTestData();
                            dev.StartDriving(_ch, 1);
                            newTickCount = oldTickCount = Environment.TickCount;
                            after_pending = test_current_sts.TC_SET_VAL;
                            set_pending(20, _ch);
                            break;

                        case test_current_sts.TC_SET_VAL:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                // The same value, 25000, is sent in both phases.
                                dev.SetDrivingVal(_ch, 25000);
                                newTickCount = oldTickCount = Environment.TickCount;
                                after_pending = test_current_sts.TC_MEASURE_CURRENT;
                                set_pending(20, _ch);
                            }

                            break;

                        case test_current_sts.TC_MEASURE_CURRENT:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                dev.MeasureCurrent(_ch);
                                newTickCount = oldTickCount = Environment.TickCount;
                                set_pending(20, _ch);
                                after_pending = test_current_sts.TC_READ_RESULT;
                            }

                            break;

                        case test_current_sts.TC_READ_RESULT:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                dev.ReadResult(_ch);
                                set_pending(20, _ch);
                                after_pending = test_current_sts.TC_GET_RESULT;
                            }

                            break;

                        // No wait follows the fetch; the machine goes straight to stopping the
                        // drive, which must be accepted before TC_END reports.
                        case test_current_sts.TC_GET_RESULT:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                test_result = dev.GetResult(_ch);
                                _test_current_sts = test_current_sts.TC_QUIT;
                            }

                            break;

                        case test_current_sts.TC_QUIT:
                            newTickCount = Environment.TickCount;
                            if (newTickCount > oldTickCount + 500)
                            {
                                newTickCount = oldTickCount = Environment.TickCount;
                                dev.StopDriving(_ch);
                                set_pending(20, _ch);
                                after_pending = test_current_sts.TC_END;
                            }
                            break;

                        // The result is shown before the state returns to TC_IDLE and the worker
                        // ends, because Invoke waits for CurrentTestEndEvent.
                        case test_current_sts.TC_END:
                            this.Invoke((MethodInvoker)delegate
                            {
                                CurrentTestEndEvent();
                            });
                            _test_current_sts = test_current_sts.TC_IDLE;
                            return;

                        default:
                            _test_current_sts = test_current_sts.TC_IDLE;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Live-driving state machine for choosing brightness limits. After starting in the chosen
        /// phase it stays in SET_VAL, resending the current slider set point each time the previous
        /// command is accepted, so a slider move reaches the lamp on the next cycle. A stop request
        /// is taken only outside a wait; STOP_RT then stops driving, and QUIT_RT ends the worker
        /// once the stop is accepted.
        /// </summary>
        private void backgroundWorker_RealTime_DoWork(object sender, DoWorkEventArgs e)
        {
            int newTickCount = 0;
            int oldTickCount = 0;
            rt_driving after_pending = rt_driving.IDLE;

            while (true)
            {
                if (backgroundWorker_TestLoad.CancellationPending)
                    return;

                if (wait_pending)
                {
                    newTickCount = Environment.TickCount;
                    if (newTickCount > oldTickCount + PENDING_DELAY)
                    {
                        wait_pending_cnt--;
                        if (wait_pending_cnt == 0)
                        {
                            wait_pending = false;
                        }
                        else
                        {
                            oldTickCount = Environment.TickCount;
                            byte pending = dev.GetPending(wait_pending_ch);
                            if (pending == 4)
                            {
                                _rt_driving = after_pending;
                                wait_pending = false;
                            }

                            if (pending == 0)
                            {
                                wait_pending = false;
                            }
                        }
                    }
                }
                else
                {
                    // Checked before the switch so that a stop overrides SET_VAL on the next pass.
                    if (_need_stop_driving)
                        _rt_driving = rt_driving.STOP_RT;

                    switch (_rt_driving)
                    {
                        case rt_driving.START_TRAIL:
                            dev.StartDriving(_ch, 0);
                            after_pending = rt_driving.SET_VAL;
                            newTickCount = oldTickCount = Environment.TickCount;
                            set_pending(20, _ch);
                            break;
                        case rt_driving.START_LEAD:
                            dev.StartDriving(_ch, 1);
                            after_pending = rt_driving.SET_VAL;
                            newTickCount = oldTickCount = Environment.TickCount;
                            set_pending(20, _ch);
                            break;
                        case rt_driving.SET_VAL:
                            // In leading mode the value is mirrored against 56000: a set point of
                            // 25000 is sent as 31000, and 0 as 56000.
                            int val = _set_point_for_driving;

                            if (_driving_on)
                            {
                                if (!_driving_leading)
                                {
                                    dev.SetDrivingVal(_ch, (ushort)val);
                                }
                                else
                                {
                                    val = 56000 - val;
                                    dev.SetDrivingVal(_ch, (ushort)val);
                                }
                            }

                            // SET_VAL names itself as the next state, so the cycle repeats until a
                            // stop; with _driving_on false it still waits on the channel without
                            // sending.
                            after_pending = rt_driving.SET_VAL;
                            newTickCount = oldTickCount = Environment.TickCount;
                            set_pending(20, _ch);
                            break;
                        case rt_driving.STOP_RT:
                            _need_stop_driving = false;
                            dev.StopDriving(_ch);
                            after_pending = rt_driving.QUIT_RT;
                            newTickCount = oldTickCount = Environment.TickCount;
                            set_pending(20, _ch);
                            break;
                        // Reached only after the stop command has been accepted; if that wait
                        // expires, STOP_RT stays current and the stop is sent again.
                        case rt_driving.QUIT_RT:

                            return;
                        default:
                            _rt_driving = rt_driving.IDLE;
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Timed progress run for the auto-test: 100 reports 300 ms apart, about 30 seconds,
        /// stopping early when cancelled. Its completion sets progressBarComplete, which the
        /// load-test worker waits for.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            for (int i = 1; i <= 100; i++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                System.Threading.Thread.Sleep(300);
                // Perform a time consuming operation and report progress.
                worker.ReportProgress(i);
            }
        }

        /// <summary>
        /// Advances the bar one step per report; with Maximum 30 from the designer the bar is full
        /// after 30 reports, while the text keeps counting to 100%.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Increment(1);
            textBoxAutoTestResult.Text = "Test in progress..." + e.ProgressPercentage.ToString() + "%";
        }

        /// <summary>
        /// Runs on a normal end and on cancellation alike, so a reset also marks the run complete.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBarComplete = true;
        }

        /// <summary>
        /// Checks the bytes read from the device: the first two must equal the fixed manufacturer
        /// pair, and bytes 2 and 3 form a big-endian device type, for example 0x07 and 0x04 give
        /// 0x0704. The two known types set DataManager's channel count to 2 or 4, and the
        /// four-channel type adds CH3 and CH4 to the channel list, which buttonDisconnect_Click
        /// removes again. Unknown types return false without updating the status text.
        /// </summary>
        bool isDeviceSupported(byte[] data)
        {
            if (data[0] != 0x00 || data[1] != 0x6C) /* Hard Coded manufacturer */
            {
                toolStripStatusLabel1.Text = "Device: wrong manufacturer";
                return false;
            }

            UInt16 device_type = (UInt16)((UInt16)(data[2] * 256) + (UInt16)data[3]);
            switch (device_type)
            {
                case 0x0702: /* DM02A02CYTEZA */
                    toolStripStatusLabel1.Text = "Device: DM02A02CYTEZA";
                    DataManager.number_of_channels = 2;
                    break;
                case 0x0704: /* DM04A02CYTEZA */
                    toolStripStatusLabel1.Text = "Device: DM04A02CYTEZA";
                    DataManager.number_of_channels = 4;
                    comboBoxChannel.Items.Add("CH3");
                    comboBoxChannel.Items.Add("CH4");
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Screen state machine. The setter first runs transition actions chosen by the old state:
        /// idle to auto-test opens the bus on the selected interface, checks that the first device
        /// answers and is supported, and creates dev; auto-test to idle disposes dev and closes the
        /// bus. A failure in the opening path returns before the new state is stored, so the screen
        /// stays idle. Then the new state is stored and the buttons and panels are set for it.
        /// </summary>
        gui_state_e GuiState
        {
            get { return _guistate; }
            set
            {
                switch (_guistate)
                {
                    case gui_state_e.GUI_IDLE:
                        switch (value)
                        {
                            case gui_state_e.GUI_AUTOTEST:
                                /* open bus */
                                try
                                {
                                    // Indices below the USB count select a USB interface; higher
                                    // ones are shifted down by that count into devicesIP.
                                    int CBIface = comboBoxIface.SelectedIndex;
                                    if (CBIface < ConnectParams.Count())
                                    {
                                        _bus = new Bus((ConnectorParameters)ConnectParams.ElementAt(CBIface));
                                    }
                                    else
                                    {
                                        CBIface -= ConnectParams.Count();
                                        _bus = new Bus((ConnectorParameters)new CytezaIpTunnelingConnectorParameters(devicesIP.ElementAt(CBIface), false));
                                    }

                                    _bus.Connect();

                                    // Any previous command wrapper is disposed before the new
                                    // device is checked.
                                    if (dev != null)
                                    {
                                        dev.Dispose();
                                    }

                                    /* check if device is supported */
                                    Device _dev;
                                    // A temporary Device is opened on the first address only to
                                    // read its identity, and it is disposed on every path before
                                    // dev is created.
                                    try
                                    {
                                        _dev = _bus.OpenDevice(_devices[0]);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Error connecting to device");
                                        _bus.Disconnect();
                                        _bus.Dispose();
                                        return;
                                    }

                                    try
                                    {
                                        // Reads one element of property 0x0D of object 0 as
                                        // Generic05 data, which isDeviceSupported inspects.
                                        if (!isDeviceSupported(_dev.ReadProperty(0, 0x0D, PropertyDataType.Generic05, 1, 1)))
                                        {
                                            MessageBox.Show("Device is not a dimmer");
                                            _dev.Dispose();
                                            _bus.Disconnect();
                                            _bus.Dispose();
                                            return;
                                        }
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Cannot read device property");
                                        _dev.Dispose();
                                        _bus.Disconnect();
                                        _bus.Dispose();
                                        return;
                                    }
                                    _dev.Dispose();

                                    dev = new DeviceOperations(_bus);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(string.Format("Message: {0} ", ex.Message));
                                    return;
                                }
                                break;
                        }
                        break;

                    case gui_state_e.GUI_AUTOTEST:
                        switch (value)
                        {
                            // Leaving the connected state releases the device wrapper before the
                            // bus is closed and disposed.
                            case gui_state_e.GUI_IDLE:
                                if (dev != null)
                                    dev.Dispose();
                                dev = null;
                                _bus.Disconnect();
                                _bus.Dispose();
                                break;
                        }
                        break;
                }
                _guistate = value;

                // Each layout case sets the top-level buttons and the panels; the phase test
                // buttons go through enable_test_current_buttons, so only phases DataManager
                // allows can be enabled.
                switch (_guistate)
                {
                    case gui_state_e.GUI_IDLE:
                        buttonRefreshInterfaces.Enabled = true;
                        buttonConnect.Enabled = true;
                        buttonDisconnect.Enabled = false;
                        buttonAutoTest.Enabled = false;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.HIDE);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;

                        // CleanStatus
                        toolStripStatusLabel1.Text = "No connection";
                        break;

                    case gui_state_e.GUI_AUTOTEST:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = true;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = true;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.DISABLED);
                        TestCurrentObjState(obj_state.HIDE);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;

                        break;
                    case gui_state_e.GUI_AUTOTEST_BUSY:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = false;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.DISABLED);
                        TestCurrentObjState(obj_state.HIDE);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;
                        // Also hides the brightness labels left by a previous confirmation.
                        MinimumSetting.Visible = false;
                        MaximumSetting.Visible = false;
                        break;

                    case gui_state_e.GUI_AUTOTEST_DONE:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = true;
                        enable_test_current_buttons(true);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;

                        // Reset is offered after an auto-test only when the load type stayed
                        // unknown.
                        if (DataManager.load_type == e_load_types.UNKNOWN)
                        {
                            buttonResetTest.Enabled = true;
                        }
                        else
                        {
                            buttonResetTest.Enabled = false;
                        }

                        // Show-Hide panels
                        AutotestObjState(obj_state.ENABLED);
                        TestCurrentObjState(obj_state.HIDE);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;
                        break;

                    // The plain TEST states change no controls; the handlers go straight to the
                    // BUSY states.
                    case gui_state_e.GUI_TEST_TRAILING:
                        break;
                    case gui_state_e.GUI_TEST_TRAILING_BUSY:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = false;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.DISABLED);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;
                        break;

                    case gui_state_e.GUI_TEST_TRAILING_DONE:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = true;
                        enable_test_current_buttons(true);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.ENABLED);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;
                        break;

                    case gui_state_e.GUI_TEST_LEADING:
                        break;
                    case gui_state_e.GUI_TEST_LEADING_BUSY:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = false;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.DISABLED);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;
                        break;

                    case gui_state_e.GUI_TEST_LEADING_DONE:
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = true;
                        enable_test_current_buttons(true);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.ENABLED);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = false;
                        break;

                    // Slider positions are reset to 1 and 8, the lowest minimum and the highest
                    // maximum; the set-point fields keep their last values until a slider is
                    // moved, since only the Scroll handlers update them.
                    case gui_state_e.GUI_TEST_BRIGHT:
                        trackBarSetPointMin.Value = 1;
                        trackBarSetPointMax.Value = 8;
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = false;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = true;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = false;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.HIDE);
                        TestBrightObjState(obj_state.ENABLED);
                        panelEtsSettings.Visible = false;
                        break;

                    // The ETS view shows only the settings text, and reset is the only test button
                    // left enabled.
                    case gui_state_e.GUI_SHOW_ETS:
                        trackBarSetPointMin.Value = 1;
                        trackBarSetPointMax.Value = 8;
                        buttonRefreshInterfaces.Enabled = false;
                        buttonDisconnect.Enabled = false;
                        buttonConnect.Enabled = false;
                        buttonAutoTest.Enabled = false;
                        enable_test_current_buttons(false);
                        buttonMinMaxBrightness.Enabled = false;
                        buttonShowEtsSettings.Enabled = false;
                        buttonResetTest.Enabled = true;

                        // Show-Hide panels
                        AutotestObjState(obj_state.HIDE);
                        TestCurrentObjState(obj_state.HIDE);
                        TestBrightObjState(obj_state.HIDE);
                        panelEtsSettings.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Disabling turns both phase buttons off; enabling turns on only those whose phase
        /// DataManager allows after a valid test, leaving the others as they were.
        /// </summary>
        void enable_test_current_buttons(bool ena)
        {
            if (ena)
            {
                if (DataManager.test_ok && DataManager.trailing_allowed)
                {
                    buttonTestTrailing.Enabled = true;
                }

                if (DataManager.test_ok && DataManager.leading_allowed)
                {
                    buttonTestLeading.Enabled = true;
                }
            }
            else
            {
                buttonTestTrailing.Enabled = false;
                buttonTestLeading.Enabled = false;
            }
        }

        /// <summary>
        /// Panel helpers: HIDE only hides the panel and leaves the inner controls as they are,
        /// while DISABLED and ENABLED show it and set the inner controls.
        /// </summary>
        void AutotestObjState(obj_state sts)
        {
            switch (sts)
            {
                case obj_state.HIDE:
                    panelAutoTest.Visible = false;
                    break;
                case obj_state.DISABLED:
                    panelAutoTest.Visible = true;
                    labelAutoTestResult.Enabled = false;
                    textBoxAutoTestResult.Enabled = false;
                    labelAutoTestWarnings.Enabled = false;
                    textBoxAutoTestWarnings.Enabled = false;
                    break;
                case obj_state.ENABLED:
                    panelAutoTest.Visible = true;
                    labelAutoTestResult.Enabled = true;
                    textBoxAutoTestResult.Enabled = true;
                    labelAutoTestWarnings.Enabled = true;
                    textBoxAutoTestWarnings.Enabled = true;
                    break;
            }
        }
        void TestCurrentObjState(obj_state sts)
        {
            switch (sts)
            {
                case obj_state.HIDE:
                    panelTestCurrent.Visible = false;
                    break;
                case obj_state.DISABLED:
                    panelTestCurrent.Visible = true;
                    chartWaveform.Enabled = false;
                    labelPeakCurrentDetected.Enabled = false;

                    labelPwrPerDevices.Enabled = false;
                    labelTestNumOfDevices.Enabled = false;
                    labelMaxDevices.Enabled = false;
                    textBoxPeakCurrentDetected.Enabled = false;
                    listBoxNumberOfDevices.Enabled = false;
                    textBoxMaxDevices.Enabled = false;

                    textBoxWattPerLamp.Enabled = false;
                    break;
                case obj_state.ENABLED:
                    panelTestCurrent.Visible = true;
                    chartWaveform.Enabled = true;
                    labelPeakCurrentDetected.Enabled = true;

                    labelPwrPerDevices.Enabled = true;
                    labelTestNumOfDevices.Enabled = true;
                    labelMaxDevices.Enabled = true;
                    textBoxPeakCurrentDetected.Enabled = true;
                    listBoxNumberOfDevices.Enabled = true;
                    textBoxMaxDevices.Enabled = true;

                    textBoxWattPerLamp.Enabled = true;
                    break;
            }
        }
        void TestBrightObjState(obj_state sts)
        {
            switch (sts)
            {
                case obj_state.HIDE:
                    panelTestBright.Visible = false;
                    break;
                case obj_state.DISABLED:
                    panelTestBright.Visible = true;
                    buttonDriveTrailing.Enabled = false;
                    buttonDriveLeading.Enabled = false;
                    buttonStopDriving.Enabled = false;
                    labelmin.Enabled = false;
                    trackBarSetPointMin.Enabled = false;
                    labelmax.Enabled = false;
                    trackBarSetPointMax.Enabled = false;
                    buttonConfirmSelection.Enabled = false;
                    break;
                // ENABLED offers only the drive buttons for allowed phases; the sliders, stop and
                // confirm stay off until driving starts.
                case obj_state.ENABLED:
                    panelTestBright.Visible = true;
                    buttonDriveLeading.Enabled = false;
                    buttonDriveTrailing.Enabled = false;
                    if (DataManager.leading_allowed)
                        buttonDriveLeading.Enabled = true;
                    if (DataManager.trailing_allowed)
                        buttonDriveTrailing.Enabled = true;
                    labelmin.Enabled = false;
                    trackBarSetPointMin.Enabled = false;
                    labelmax.Enabled = false;
                    trackBarSetPointMax.Enabled = false;
                    buttonStopDriving.Enabled = false;

                    buttonConfirmSelection.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Splits the address box on commas and spaces, turns slashes into dots, and requires each
        /// token to match the digits-dot-digits-dot-digits pattern; for example "1.1.5, 1/1/6"
        /// yields 1.1.5 and 1.1.6. One non-matching token fails the whole list. With addToList the
        /// list is rebuilt from the tokens; an empty result, or an empty existing list when not
        /// rebuilding, returns false.
        /// </summary>
        bool validateAddresses(bool addToList)
        {
            Regex paddr = new Regex("[0-9]+\\.[0-9]+\\.[0-9]+");
            string[] phys = textBoxPhyList.Text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < phys.Length; i++)
            {
                phys[i] = phys[i].Replace("/", ".");
            }
            foreach (string addr in phys)
            {
                if (paddr.Match(addr).Success == false)
                {
                    // not match pattern
                    return false;
                }
            }

            if (addToList)
            {
                _devices.Clear();
                foreach (string addr in phys)
                {
                    _devices.Add(new IndividualAddress(addr));
                }
            }

            if (_devices.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the bus when the form closes; any error, including no bus having been opened, is
        /// ignored.
        /// </summary>
        void DM0xA02CYTEZALoadTester_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                _bus.Disconnect();
                _bus.Dispose();
            }
            catch
            {

            }

        }

        /// <summary>
        /// Copies the combo selection into _ch.
        /// </summary>
        void get_ch()
        {
            _ch = comboBoxChannel.SelectedIndex;
        }

        /// <summary>
        /// Prepares the device before each operation: refreshes the channel, rebuilds the address
        /// list and opens the first address through dev. Returns false with a message on a bad
        /// address list, or with a warning when the device cannot be opened. It needs dev to exist,
        /// which holds only after a successful connect.
        /// </summary>
        bool setup_device()
        {
            get_ch();
            if (!validateAddresses(true))
            {
                MessageBox.Show("Invalid device individual address");
                return false;
            }

            if (!dev.OpenDevice(_devices[0]))
            {
                textBoxAutoTestWarnings.Text = "Control your individual address";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the addresses, then enters the auto-test state, whose setter connects and
        /// checks the device synchronously on the UI thread. A non-null dev afterwards means the
        /// connection worked: the address and interface inputs are locked and channel choice is
        /// enabled; otherwise the inputs stay editable for another attempt.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (!validateAddresses(true))
            {
                MessageBox.Show("Invalid device individual address");
                return;
            }

            buttonConnect.Enabled = false;
            buttonConnect.Text = "Connecting...";

            GuiState = gui_state_e.GUI_AUTOTEST;

            buttonConnect.Text = "Connect";

            if (dev != null)
            {
                textBoxPhyList.Enabled = false;
                comboBoxIface.Enabled = false;
                comboBoxChannel.Enabled = true;
            }
            else
            {
                buttonConnect.Enabled = true;
                textBoxPhyList.Enabled = true;
                comboBoxIface.Enabled = true;
            }
        }

        /// <summary>
        /// Returns to idle, which closes the bus, and removes the channels added for a four-channel
        /// device.
        /// </summary>
        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            GuiState = gui_state_e.GUI_IDLE;

            textBoxPhyList.Enabled = true;
            comboBoxIface.Enabled = true;
            comboBoxChannel.Items.Remove("CH3");
            comboBoxChannel.Items.Remove("CH4");
            comboBoxChannel.Enabled = false;
            textBoxAutoTestWarnings.Text = "";
        }

        /// <summary>
        /// Rescans USB and IP interfaces and rebuilds the combo in the same USB-then-IP order that
        /// the connect path relies on.
        /// </summary>
        private void buttonRefreshInterfaces_Click(object sender, EventArgs e)
        {
            GuiState = gui_state_e.GUI_IDLE;

            comboBoxIface.Items.Clear();
            ConnectParams = UsbDeviceEnumerator.GetAvailableInterfaces();
            DiscoveryClient discClient = new Cyteza.Falcon.ManufacturerSdk.DiscoveryClient();
            devicesIP = discClient.Discover();

            for (int i = 0; i < ConnectParams.Count(); i++)
            {

                if (((UsbConnectorParameters)ConnectParams.ElementAt(i)).PreferredAddressToOpen == null)
                {
                    comboBoxIface.Items.Add("Address: -.-.-     Name: " + ((UsbConnectorParameters)ConnectParams.ElementAt(i)).Name);
                }
                else
                {
                    comboBoxIface.Items.Add("Address: " + ((UsbConnectorParameters)ConnectParams.ElementAt(i)).PreferredAddressToOpen + "     Name: " + ((UsbConnectorParameters)ConnectParams.ElementAt(i)).Name);
                }
            }

            comboBoxIface.Items.AddRange(devicesIP);

            if (comboBoxIface.Items.Count > 0)
            {
                comboBoxIface.SelectedIndex = 0;
            }

            listBoxNumberOfDevices.Items.Clear();
            for (int i = 0; i < 20; i++)
                listBoxNumberOfDevices.Items.Add((i + 1).ToString());

            textBoxPhyList.Enabled = true;
            comboBoxIface.Enabled = true;

        }

        /// <summary>
        /// Starts an auto-test: the progress run and the load-test worker start together, and the
        /// busy state locks the screen until TestEndEvent moves it to done. progressBarComplete is
        /// cleared before the progress worker starts so that the load worker waits for this run.
        /// </summary>
        private void buttonAutoTest_Click(object sender, EventArgs e)
        {
            if (backgroundWorker_RealTime.IsBusy)
            {
                return;
            }
            if (!setup_device())
            {
                return;
            }

            get_ch();
            // Channel choice is locked during the test; buttonResetTest_Click unlocks it.
            comboBoxChannel.Enabled = false;

            progressBarComplete = false;
            progressBar1.Value = 0;
            textBoxAutoTestResult.Text = "Test in progress...";
            // Start the asynchronous operation.
            backgroundWorker1.RunWorkerAsync();

            /* start autotest routine */
            textBoxAutoTestWarnings.Text = "";
            backgroundWorker_TestLoad.RunWorkerAsync();
            GuiState = gui_state_e.GUI_AUTOTEST_BUSY;
        }

        /// <summary>
        /// Opens the brightness panel with both sliders reset.
        /// </summary>
        private void buttonMinBrightness_Click(object sender, EventArgs e)
        {
            GuiState = gui_state_e.GUI_TEST_BRIGHT;
        }
        /// <summary>
        /// Fills the ETS text from DataManager's stored results before the ETS layout shows it.
        /// </summary>
        private void buttonShowEtsSettings_Click(object sender, EventArgs e)
        {
            MaximumSetting.Visible = false;
            MinimumSetting.Visible = false;
            textBoxEtsSettings.Text = DataManager.PrintTestResult();
            GuiState = gui_state_e.GUI_SHOW_ETS;
        }

        /// <summary>
        /// Clears the chart, prepares the device and starts a trailing capture; CurrentTestEndEvent
        /// later draws the result and sets the done state.
        /// </summary>
        private void buttonTestTrailing_Click(object sender, EventArgs e)
        {
            if (backgroundWorker_RealTime.IsBusy)
            {
                return;
            }
            chartWaveform.Series.Clear();

            if (!setup_device())
            {
                return;
            }

            _test_current_was_leading = false;
            // The start state must be set before the worker runs, since the machine reads it on
            // its first pass.
            _test_current_sts = test_current_sts.TC_START_TRAILING;
            backgroundWorker_TestCurrent.RunWorkerAsync();
            GuiState = gui_state_e.GUI_TEST_TRAILING_BUSY;

            label1Waring.Text = "";
            textBoxWattPerLamp.Text = "";
        }

        /// <summary>
        /// Leading counterpart of the trailing test, using driving mode 1.
        /// </summary>
        private void buttonTestLeading_Click(object sender, EventArgs e)
        {
            if (backgroundWorker_RealTime.IsBusy)
            {
                return;
            }
            chartWaveform.Series.Clear();

            if (!setup_device())
            {
                return;
            }

            _test_current_was_leading = true;
            _test_current_sts = test_current_sts.TC_START_LEADING;
            backgroundWorker_TestCurrent.RunWorkerAsync();
            GuiState = gui_state_e.GUI_TEST_LEADING_BUSY;

            label1Waring.Text = "";
            textBoxWattPerLamp.Text = "";
        }

        //*** Number available/max counter
        private void listBoxNumberOfDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list index is zero-based, so the third entry means 3 devices tested. The
            // per-lamp power must parse as a non-zero integer; with empty text or 7.5, for
            // example, a warning is shown and nothing is calculated. Otherwise DataManager
            // computes the maximum for the phase of the last capture.
            int selected_devices = listBoxNumberOfDevices.SelectedIndex + 1;
            int onedevice = 0;

            int.TryParse(textBoxWattPerLamp.Text, out onedevice);
            if (onedevice == 0)
            {
                label1Waring.Text = "Missing single device nominal power information";
                return;
            }
            int max_dev = DataManager.GetMaxDevices(selected_devices, onedevice, _test_current_was_leading);
            label1Waring.Text = DataManager.warning_msg;
            textBoxMaxDevices.Text = max_dev.ToString();
            // A computed maximum unlocks the brightness step.
            buttonMinMaxBrightness.Enabled = true;
        }

        /// <summary>
        /// Starts live trailing driving: locks the other test buttons, enables the sliders, stop
        /// and confirm, records the phase in DataManager and starts the driving worker at
        /// START_TRAIL.
        /// </summary>
        private void buttonDriveTrailing_Click(object sender, EventArgs e)
        {
            if (backgroundWorker_RealTime.IsBusy)
            {
                return;
            }
            if (!setup_device())
            {
                return;
            }
            buttonAutoTest.Enabled = false;
            buttonTestLeading.Enabled = false;
            buttonTestTrailing.Enabled = false;
            buttonMinMaxBrightness.Enabled = false;
            buttonShowEtsSettings.Enabled = false;
            buttonResetTest.Enabled = false;

            labelmin.Enabled = true;
            trackBarSetPointMin.Enabled = true;
            labelmax.Enabled = true;
            trackBarSetPointMax.Enabled = true;
            buttonDriveTrailing.Enabled = false;
            buttonDriveLeading.Enabled = false;
            buttonStopDriving.Enabled = true;
            buttonConfirmSelection.Enabled = true;
            _driving_on = true;
            _driving_leading = false;
            _need_stop_driving = false;
            DataManager.ModeLeading = false;
            _rt_driving = rt_driving.START_TRAIL;
            backgroundWorker_RealTime.RunWorkerAsync();
        }

        /// <summary>
        /// Leading counterpart of buttonDriveTrailing_Click; the worker mirrors the set points in
        /// this mode.
        /// </summary>
        private void buttonDriveLeading_Click(object sender, EventArgs e)
        {
            if (backgroundWorker_RealTime.IsBusy)
            {
                return;
            }
            if (!setup_device())
            {
                return;
            }
            buttonAutoTest.Enabled = false;
            buttonTestLeading.Enabled = false;
            buttonTestTrailing.Enabled = false;
            buttonMinMaxBrightness.Enabled = false;
            buttonShowEtsSettings.Enabled = false;
            buttonResetTest.Enabled = false;

            labelmin.Enabled = true;
            trackBarSetPointMin.Enabled = true;
            labelmax.Enabled = true;
            trackBarSetPointMax.Enabled = true;
            buttonDriveLeading.Enabled = false;
            buttonDriveTrailing.Enabled = false;
            buttonStopDriving.Enabled = true;
            buttonConfirmSelection.Enabled = true;
            DataManager.ModeLeading = true;
            _driving_on = true;
            _driving_leading = true;
            _need_stop_driving = false;
            _rt_driving = rt_driving.START_LEAD;
            backgroundWorker_RealTime.RunWorkerAsync();
        }

        /// <summary>
        /// Requests a stop and restores the buttons; the worker itself sends the stop command on
        /// its next pass. Test and drive buttons come back only for phases DataManager allows, and
        /// the ETS button only once both brightness limits are set.
        /// </summary>
        private void buttonStopDriving_Click(object sender, EventArgs e)
        {
            if (!setup_device())
            {
                return;
            }
            _driving_on = false;
            _need_stop_driving = true;

            buttonAutoTest.Enabled = true;
            buttonMinMaxBrightness.Enabled = true;
            buttonResetTest.Enabled = false;

            labelmin.Enabled = false;
            trackBarSetPointMin.Enabled = false;
            labelmax.Enabled = false;
            trackBarSetPointMax.Enabled = false;
            buttonStopDriving.Enabled = false;
            buttonDriveLeading.Enabled = false;
            buttonDriveTrailing.Enabled = false;
            if (DataManager.leading_allowed == true)
            {
                buttonTestLeading.Enabled = true;
                buttonDriveLeading.Enabled = true;
            }

            if (DataManager.trailing_allowed == true)
            {
                buttonTestTrailing.Enabled = true;
                buttonDriveTrailing.Enabled = true;
            }

            buttonConfirmSelection.Enabled = false;
            if (DataManager.IsMaxMinSet())
                buttonShowEtsSettings.Enabled = true;
        }

        /// <summary>
        /// Maps slider positions 1 to 8 through the global_parameters coefficients into a driving
        /// set point and makes it the live value, so the lamp shows the chosen maximum.
        /// </summary>
        private void trackBarSetPointMax_Scroll(object sender, EventArgs e)
        {
            int pos = trackBarSetPointMax.Value;

            _set_point_for_driving_max = (pos * global_parameters.extra_coeff_max + global_parameters.offset_max) * global_parameters.coeff_max;
            _set_point_for_driving = _set_point_for_driving_max;
        }

        /// <summary>
        /// Maps slider positions 1 to 40 into the minimum set point and makes it the live value, so
        /// the lamp shows the chosen minimum.
        /// </summary>
        private void trackBarSetPointMin_Scroll(object sender, EventArgs e)
        {
            int pos = trackBarSetPointMin.Value;

            _set_point_for_driving_min = (pos + global_parameters.offset_min) * global_parameters.coeff_min;
            _set_point_for_driving = _set_point_for_driving_min;
        }

        /// <summary>
        /// Stores the current minimum and maximum set points in DataManager; the two labels show
        /// the slider positions, not the set-point values.
        /// </summary>
        private void buttonConfirmSelection_Click(object sender, EventArgs e)
        {
            MinimumSetting.Visible = true;
            MaximumSetting.Visible = true;

            DataManager.SetMinBrightness(_set_point_for_driving_min);
            DataManager.SetMaxBrightness(_set_point_for_driving_max);

            MinimumSetting.Text = "Minimum Brightness Value : " + trackBarSetPointMin.Value.ToString();
            MaximumSetting.Text = "Maximum Brightness Value : " + trackBarSetPointMax.Value.ToString();
        }

        /// <summary>
        /// Returns to the connected auto-test layout, clears the brightness limits and all test
        /// data, and asks every worker to stop. Transition actions exist only from idle and from
        /// auto-test back to idle, so no bus action runs here.
        /// </summary>
        private void buttonResetTest_Click(object sender, EventArgs e)
        {
            GuiState = gui_state_e.GUI_AUTOTEST;
            DataManager.SetMaxBrightness(0);
            DataManager.SetMinBrightness(0);
            DataManager.invalidate();
            DataManager.CleanCurrentTestData();

            // Cancellation is only a request; each worker sees it at the top of its next loop
            // pass.
            backgroundWorker_TestLoad.CancelAsync();
            backgroundWorker_TestCurrent.CancelAsync();
            backgroundWorker_RealTime.CancelAsync();

            textBoxAutoTestResult.Text = "";
            textBoxPeakCurrentDetected.Text = "";
            textBoxWattPerLamp.Text = "";
            textBoxMaxDevices.Text = "";
            backgroundWorker1.CancelAsync();

            MaximumSetting.Visible = false;
            MinimumSetting.Visible = false;

            comboBoxChannel.Enabled = true;
        }

        #region Others
        private void DM0xA02CYTEZALoadTester_Load(object sender, EventArgs e)
        {

        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ends the whole process with exit code 1 after the form closes.
        /// </summary>
        private void DM0xA02CYTEZALoadTester_FormClosed(object sender, FormClosedEventArgs e)
        {
            System.Environment.Exit(1);
        }

        #region ExportLog
        private void ExportLog_Click(object sender, EventArgs e)
        {

        }

        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string path = saveFileDialog1.FileName;


            if (path == null)
            {
                MessageBox.Show("Nome file non corretto");
            }
        }
        #endregion

        /// <summary>
        /// Shows the about window without blocking the main form.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.Show();
        }

        private void textBoxEtsSettings_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the components container when the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer code
        /// <summary>
        /// Creates the controls, wires the event handlers and sets sizes and ranges, including the
        /// slider ranges 1 to 40 and 1 to 8 and the progress bar maximum of 30 that the handlers
        /// depend on.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DimmerLoadTester));
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.ChannelLabel = new System.Windows.Forms.Label();
            this.comboBoxChannel = new System.Windows.Forms.ComboBox();
            this.textBoxPhyList = new System.Windows.Forms.TextBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.comboBoxIface = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MaximumSetting = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.MinimumSetting = new System.Windows.Forms.Label();
            this.buttonShowEtsSettings = new System.Windows.Forms.Button();
            this.buttonResetTest = new System.Windows.Forms.Button();
            this.buttonMinMaxBrightness = new System.Windows.Forms.Button();
            this.buttonTestLeading = new System.Windows.Forms.Button();
            this.buttonTestTrailing = new System.Windows.Forms.Button();
            this.buttonAutoTest = new System.Windows.Forms.Button();
            this.panelTestCurrent = new System.Windows.Forms.Panel();
            this.label1Waring = new System.Windows.Forms.Label();
            this.textBoxMaxDevices = new System.Windows.Forms.TextBox();
            this.labelPwrPerDevices = new System.Windows.Forms.Label();
            this.textBoxWattPerLamp = new System.Windows.Forms.TextBox();
            this.chartWaveform = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.textBoxPeakCurrentDetected = new System.Windows.Forms.TextBox();
            this.labelPeakCurrentDetected = new System.Windows.Forms.Label();
            this.listBoxNumberOfDevices = new System.Windows.Forms.ListBox();
            this.labelTestNumOfDevices = new System.Windows.Forms.Label();
            this.labelMaxDevices = new System.Windows.Forms.Label();
            this.panelEtsSettings = new System.Windows.Forms.Panel();
            this.textBoxEtsSettings = new System.Windows.Forms.TextBox();
            this.panelTestBright = new System.Windows.Forms.Panel();
            this.buttonConfirmSelection = new System.Windows.Forms.Button();
            this.trackBarSetPointMax = new System.Windows.Forms.TrackBar();
            this.labelmax = new System.Windows.Forms.Label();
            this.trackBarSetPointMin = new System.Windows.Forms.TrackBar();
            this.labelmin = new System.Windows.Forms.Label();
            this.buttonStopDriving = new System.Windows.Forms.Button();
            this.buttonDriveLeading = new System.Windows.Forms.Button();
            this.buttonDriveTrailing = new System.Windows.Forms.Button();
            this.panelAutoTest = new System.Windows.Forms.Panel();
            this.labelAutoTestResult = new System.Windows.Forms.Label();
            this.textBoxAutoTestWarnings = new System.Windows.Forms.TextBox();
            this.textBoxAutoTestResult = new System.Windows.Forms.TextBox();
            this.labelAutoTestWarnings = new System.Windows.Forms.Label();
            this.backgroundWorker_TestLoad = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_TestCurrent = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_RealTime = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ExportLog = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.buttonRefreshInterfaces = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.groupBox1.SuspendLayout();
            this.panelTestCurrent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartWaveform)).BeginInit();
            this.panelEtsSettings.SuspendLayout();
            this.panelTestBright.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSetPointMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSetPointMin)).BeginInit();
            this.panelAutoTest.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDisconnect.Location = new System.Drawing.Point(849, 90);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(131, 25);
            this.buttonDisconnect.TabIndex = 18;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.UseVisualStyleBackColor = true;
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // ChannelLabel
            // 
            this.ChannelLabel.AutoSize = true;
            this.ChannelLabel.Location = new System.Drawing.Point(21, 93);
            this.ChannelLabel.Name = "ChannelLabel";
            this.ChannelLabel.Size = new System.Drawing.Size(49, 13);
            this.ChannelLabel.TabIndex = 17;
            this.ChannelLabel.Text = "Channel";
            // 
            // comboBoxChannel
            // 
            this.comboBoxChannel.FormattingEnabled = true;
            this.comboBoxChannel.Location = new System.Drawing.Point(73, 90);
            this.comboBoxChannel.Name = "comboBoxChannel";
            this.comboBoxChannel.Size = new System.Drawing.Size(121, 21);
            this.comboBoxChannel.TabIndex = 16;
            // 
            // textBoxPhyList
            // 
            this.textBoxPhyList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPhyList.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPhyList.Location = new System.Drawing.Point(12, 60);
            this.textBoxPhyList.Multiline = true;
            this.textBoxPhyList.Name = "textBoxPhyList";
            this.textBoxPhyList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxPhyList.Size = new System.Drawing.Size(831, 25);
            this.textBoxPhyList.TabIndex = 15;
            this.textBoxPhyList.Text = "15.15.255";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnect.Location = new System.Drawing.Point(849, 60);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(131, 25);
            this.buttonConnect.TabIndex = 14;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // comboBoxIface
            // 
            this.comboBoxIface.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxIface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIface.FormattingEnabled = true;
            this.comboBoxIface.Location = new System.Drawing.Point(12, 32);
            this.comboBoxIface.Name = "comboBoxIface";
            this.comboBoxIface.Size = new System.Drawing.Size(831, 21);
            this.comboBoxIface.TabIndex = 13;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.MaximumSetting);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.MinimumSetting);
            this.groupBox1.Controls.Add(this.buttonShowEtsSettings);
            this.groupBox1.Controls.Add(this.buttonResetTest);
            this.groupBox1.Controls.Add(this.buttonMinMaxBrightness);
            this.groupBox1.Controls.Add(this.buttonTestLeading);
            this.groupBox1.Controls.Add(this.buttonTestTrailing);
            this.groupBox1.Controls.Add(this.buttonAutoTest);
            this.groupBox1.Controls.Add(this.panelTestCurrent);
            this.groupBox1.Controls.Add(this.panelEtsSettings);
            this.groupBox1.Controls.Add(this.panelTestBright);
            this.groupBox1.Controls.Add(this.panelAutoTest);
            this.groupBox1.Location = new System.Drawing.Point(16, 114);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(966, 387);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Test";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // MaximumSetting
            // 
            this.MaximumSetting.AutoSize = true;
            this.MaximumSetting.Location = new System.Drawing.Point(23, 266);
            this.MaximumSetting.Name = "MaximumSetting";
            this.MaximumSetting.Size = new System.Drawing.Size(43, 13);
            this.MaximumSetting.TabIndex = 39;
            this.MaximumSetting.Text = "label2";
            this.MaximumSetting.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(187, 19);
            this.progressBar1.Maximum = 30;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(30, 292);
            this.progressBar1.TabIndex = 23;
            this.progressBar1.Visible = false;
            // 
            // MinimumSetting
            // 
            this.MinimumSetting.AutoSize = true;
            this.MinimumSetting.Location = new System.Drawing.Point(23, 240);
            this.MinimumSetting.Name = "MinimumSetting";
            this.MinimumSetting.Size = new System.Drawing.Size(43, 13);
            this.MinimumSetting.TabIndex = 38;
            this.MinimumSetting.Text = "label1";
            this.MinimumSetting.Visible = false;
            // 
            // buttonShowEtsSettings
            // 
            this.buttonShowEtsSettings.Location = new System.Drawing.Point(12, 205);
            this.buttonShowEtsSettings.Name = "buttonShowEtsSettings";
            this.buttonShowEtsSettings.Size = new System.Drawing.Size(170, 25);
            this.buttonShowEtsSettings.TabIndex = 27;
            this.buttonShowEtsSettings.Text = "SHOW ETS SETTINGS";
            this.buttonShowEtsSettings.UseVisualStyleBackColor = true;
            this.buttonShowEtsSettings.Click += new System.EventHandler(this.buttonShowEtsSettings_Click);
            // 
            // buttonResetTest
            // 
            this.buttonResetTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonResetTest.Location = new System.Drawing.Point(12, 357);
            this.buttonResetTest.Name = "buttonResetTest";
            this.buttonResetTest.Size = new System.Drawing.Size(170, 25);
            this.buttonResetTest.TabIndex = 21;
            this.buttonResetTest.Text = "RESET TEST";
            this.buttonResetTest.UseVisualStyleBackColor = true;
            this.buttonResetTest.Click += new System.EventHandler(this.buttonResetTest_Click);
            // 
            // buttonMinMaxBrightness
            // 
            this.buttonMinMaxBrightness.Location = new System.Drawing.Point(12, 112);
            this.buttonMinMaxBrightness.Name = "buttonMinMaxBrightness";
            this.buttonMinMaxBrightness.Size = new System.Drawing.Size(170, 25);
            this.buttonMinMaxBrightness.TabIndex = 23;
            this.buttonMinMaxBrightness.Text = "MIN-MAX BRIGHTNESS";
            this.buttonMinMaxBrightness.UseVisualStyleBackColor = true;
            this.buttonMinMaxBrightness.Click += new System.EventHandler(this.buttonMinBrightness_Click);
            // 
            // buttonTestLeading
            // 
            this.buttonTestLeading.Location = new System.Drawing.Point(12, 81);
            this.buttonTestLeading.Name = "buttonTestLeading";
            this.buttonTestLeading.Size = new System.Drawing.Size(170, 25);
            this.buttonTestLeading.TabIndex = 22;
            this.buttonTestLeading.Text = "TEST LEADING CURRENT";
            this.buttonTestLeading.UseVisualStyleBackColor = true;
            this.buttonTestLeading.Click += new System.EventHandler(this.buttonTestLeading_Click);
            // 
            // buttonTestTrailing
            // 
            this.buttonTestTrailing.Location = new System.Drawing.Point(12, 50);
            this.buttonTestTrailing.Name = "buttonTestTrailing";
            this.buttonTestTrailing.Size = new System.Drawing.Size(170, 25);
            this.buttonTestTrailing.TabIndex = 21;
            this.buttonTestTrailing.Text = "TEST TRAILING CURRENT";
            this.buttonTestTrailing.UseVisualStyleBackColor = true;
            this.buttonTestTrailing.Click += new System.EventHandler(this.buttonTestTrailing_Click);
            // 
            // buttonAutoTest
            // 
            this.buttonAutoTest.Location = new System.Drawing.Point(12, 19);
            this.buttonAutoTest.Name = "buttonAutoTest";
            this.buttonAutoTest.Size = new System.Drawing.Size(170, 25);
            this.buttonAutoTest.TabIndex = 20;
            this.buttonAutoTest.Text = "AUTO TEST";
            this.buttonAutoTest.UseVisualStyleBackColor = true;
            this.buttonAutoTest.Click += new System.EventHandler(this.buttonAutoTest_Click);
            // 
            // panelTestCurrent
            // 
            this.panelTestCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTestCurrent.Controls.Add(this.label1Waring);
            this.panelTestCurrent.Controls.Add(this.textBoxMaxDevices);
            this.panelTestCurrent.Controls.Add(this.labelPwrPerDevices);
            this.panelTestCurrent.Controls.Add(this.textBoxWattPerLamp);
            this.panelTestCurrent.Controls.Add(this.chartWaveform);
            this.panelTestCurrent.Controls.Add(this.textBoxPeakCurrentDetected);
            this.panelTestCurrent.Controls.Add(this.labelPeakCurrentDetected);
            this.panelTestCurrent.Controls.Add(this.listBoxNumberOfDevices);
            this.panelTestCurrent.Controls.Add(this.labelTestNumOfDevices);
            this.panelTestCurrent.Controls.Add(this.labelMaxDevices);
            this.panelTestCurrent.Location = new System.Drawing.Point(223, 19);
            this.panelTestCurrent.Name = "panelTestCurrent";
            this.panelTestCurrent.Size = new System.Drawing.Size(734, 363);
            this.panelTestCurrent.TabIndex = 23;
            this.panelTestCurrent.Visible = false;
            // 
            // label1Waring
            // 
            this.label1Waring.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1Waring.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1Waring.ForeColor = System.Drawing.Color.Red;
            this.label1Waring.Location = new System.Drawing.Point(13, 344);
            this.label1Waring.Name = "label1Waring";
            this.label1Waring.Size = new System.Drawing.Size(712, 13);
            this.label1Waring.TabIndex = 39;
            // 
            // textBoxMaxDevices
            // 
            this.textBoxMaxDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxMaxDevices.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxMaxDevices.Location = new System.Drawing.Point(419, 311);
            this.textBoxMaxDevices.Name = "textBoxMaxDevices";
            this.textBoxMaxDevices.ReadOnly = true;
            this.textBoxMaxDevices.Size = new System.Drawing.Size(76, 20);
            this.textBoxMaxDevices.TabIndex = 38;
            // 
            // labelPwrPerDevices
            // 
            this.labelPwrPerDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPwrPerDevices.AutoSize = true;
            this.labelPwrPerDevices.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelPwrPerDevices.Location = new System.Drawing.Point(10, 281);
            this.labelPwrPerDevices.Name = "labelPwrPerDevices";
            this.labelPwrPerDevices.Size = new System.Drawing.Size(169, 13);
            this.labelPwrPerDevices.TabIndex = 37;
            this.labelPwrPerDevices.Text = "Nominal power per unit [W]:";
            this.labelPwrPerDevices.Click += new System.EventHandler(this.label1_Click);
            // 
            // textBoxWattPerLamp
            // 
            this.textBoxWattPerLamp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxWattPerLamp.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxWattPerLamp.Location = new System.Drawing.Point(189, 281);
            this.textBoxWattPerLamp.Name = "textBoxWattPerLamp";
            this.textBoxWattPerLamp.Size = new System.Drawing.Size(76, 20);
            this.textBoxWattPerLamp.TabIndex = 36;
            this.textBoxWattPerLamp.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // chartWaveform
            // 
            this.chartWaveform.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.AxisY.Title = "Ampere";
            chartArea1.Name = "ChartArea1";
            this.chartWaveform.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chartWaveform.Legends.Add(legend1);
            this.chartWaveform.Location = new System.Drawing.Point(3, 3);
            this.chartWaveform.Name = "chartWaveform";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartWaveform.Series.Add(series1);
            this.chartWaveform.Size = new System.Drawing.Size(728, 232);
            this.chartWaveform.TabIndex = 30;
            // 
            // textBoxPeakCurrentDetected
            // 
            this.textBoxPeakCurrentDetected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxPeakCurrentDetected.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxPeakCurrentDetected.Location = new System.Drawing.Point(189, 254);
            this.textBoxPeakCurrentDetected.Name = "textBoxPeakCurrentDetected";
            this.textBoxPeakCurrentDetected.ReadOnly = true;
            this.textBoxPeakCurrentDetected.Size = new System.Drawing.Size(76, 20);
            this.textBoxPeakCurrentDetected.TabIndex = 35;
            // 
            // labelPeakCurrentDetected
            // 
            this.labelPeakCurrentDetected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPeakCurrentDetected.AutoSize = true;
            this.labelPeakCurrentDetected.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelPeakCurrentDetected.Location = new System.Drawing.Point(10, 257);
            this.labelPeakCurrentDetected.Name = "labelPeakCurrentDetected";
            this.labelPeakCurrentDetected.Size = new System.Drawing.Size(163, 13);
            this.labelPeakCurrentDetected.TabIndex = 32;
            this.labelPeakCurrentDetected.Text = "Peak current detected [A]:";
            // 
            // listBoxNumberOfDevices
            // 
            this.listBoxNumberOfDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxNumberOfDevices.FormattingEnabled = true;
            this.listBoxNumberOfDevices.Location = new System.Drawing.Point(189, 311);
            this.listBoxNumberOfDevices.Name = "listBoxNumberOfDevices";
            this.listBoxNumberOfDevices.Size = new System.Drawing.Size(76, 30);
            this.listBoxNumberOfDevices.TabIndex = 32;
            this.listBoxNumberOfDevices.SelectedIndexChanged += new System.EventHandler(this.listBoxNumberOfDevices_SelectedIndexChanged);
            // 
            // labelTestNumOfDevices
            // 
            this.labelTestNumOfDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTestNumOfDevices.AutoSize = true;
            this.labelTestNumOfDevices.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelTestNumOfDevices.Location = new System.Drawing.Point(10, 314);
            this.labelTestNumOfDevices.Name = "labelTestNumOfDevices";
            this.labelTestNumOfDevices.Size = new System.Drawing.Size(151, 13);
            this.labelTestNumOfDevices.TabIndex = 31;
            this.labelTestNumOfDevices.Text = "Number of devices tested";
            // 
            // labelMaxDevices
            // 
            this.labelMaxDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelMaxDevices.AutoSize = true;
            this.labelMaxDevices.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelMaxDevices.Location = new System.Drawing.Point(286, 314);
            this.labelMaxDevices.Name = "labelMaxDevices";
            this.labelMaxDevices.Size = new System.Drawing.Size(127, 13);
            this.labelMaxDevices.TabIndex = 33;
            this.labelMaxDevices.Text = "Max allowed devices ";
            // 
            // panelEtsSettings
            // 
            this.panelEtsSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEtsSettings.Controls.Add(this.textBoxEtsSettings);
            this.panelEtsSettings.Location = new System.Drawing.Point(220, 10);
            this.panelEtsSettings.Name = "panelEtsSettings";
            this.panelEtsSettings.Size = new System.Drawing.Size(737, 363);
            this.panelEtsSettings.TabIndex = 37;
            // 
            // textBoxEtsSettings
            // 
            this.textBoxEtsSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEtsSettings.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxEtsSettings.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEtsSettings.Location = new System.Drawing.Point(16, 16);
            this.textBoxEtsSettings.Multiline = true;
            this.textBoxEtsSettings.Name = "textBoxEtsSettings";
            this.textBoxEtsSettings.ReadOnly = true;
            this.textBoxEtsSettings.Size = new System.Drawing.Size(706, 334);
            this.textBoxEtsSettings.TabIndex = 0;
            this.textBoxEtsSettings.TextChanged += new System.EventHandler(this.textBoxEtsSettings_TextChanged);
            // 
            // panelTestBright
            // 
            this.panelTestBright.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTestBright.Controls.Add(this.buttonConfirmSelection);
            this.panelTestBright.Controls.Add(this.trackBarSetPointMax);
            this.panelTestBright.Controls.Add(this.labelmax);
            this.panelTestBright.Controls.Add(this.trackBarSetPointMin);
            this.panelTestBright.Controls.Add(this.labelmin);
            this.panelTestBright.Controls.Add(this.buttonStopDriving);
            this.panelTestBright.Controls.Add(this.buttonDriveLeading);
            this.panelTestBright.Controls.Add(this.buttonDriveTrailing);
            this.panelTestBright.Location = new System.Drawing.Point(217, 13);
            this.panelTestBright.Name = "panelTestBright";
            this.panelTestBright.Size = new System.Drawing.Size(737, 363);
            this.panelTestBright.TabIndex = 30;
            // 
            // buttonConfirmSelection
            // 
            this.buttonConfirmSelection.Location = new System.Drawing.Point(16, 241);
            this.buttonConfirmSelection.Name = "buttonConfirmSelection";
            this.buttonConfirmSelection.Size = new System.Drawing.Size(170, 25);
            this.buttonConfirmSelection.TabIndex = 34;
            this.buttonConfirmSelection.Text = "Confirm selection";
            this.buttonConfirmSelection.UseVisualStyleBackColor = true;
            this.buttonConfirmSelection.Click += new System.EventHandler(this.buttonConfirmSelection_Click);
            // 
            // trackBarSetPointMax
            // 
            this.trackBarSetPointMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarSetPointMax.LargeChange = 1;
            this.trackBarSetPointMax.Location = new System.Drawing.Point(16, 196);
            this.trackBarSetPointMax.Maximum = 8;
            this.trackBarSetPointMax.Minimum = 1;
            this.trackBarSetPointMax.Name = "trackBarSetPointMax";
            this.trackBarSetPointMax.Size = new System.Drawing.Size(715, 45);
            this.trackBarSetPointMax.TabIndex = 36;
            this.trackBarSetPointMax.Value = 1;
            this.trackBarSetPointMax.Scroll += new System.EventHandler(this.trackBarSetPointMax_Scroll);
            // 
            // labelmax
            // 
            this.labelmax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmax.AutoSize = true;
            this.labelmax.Location = new System.Drawing.Point(16, 180);
            this.labelmax.Name = "labelmax";
            this.labelmax.Size = new System.Drawing.Size(271, 13);
            this.labelmax.TabIndex = 3;
            this.labelmax.Text = "Select minimum value with maximum brightness";
            // 
            // trackBarSetPointMin
            // 
            this.trackBarSetPointMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarSetPointMin.LargeChange = 1;
            this.trackBarSetPointMin.Location = new System.Drawing.Point(16, 132);
            this.trackBarSetPointMin.Maximum = 40;
            this.trackBarSetPointMin.Minimum = 1;
            this.trackBarSetPointMin.Name = "trackBarSetPointMin";
            this.trackBarSetPointMin.Size = new System.Drawing.Size(715, 45);
            this.trackBarSetPointMin.TabIndex = 1;
            this.trackBarSetPointMin.Value = 1;
            this.trackBarSetPointMin.Scroll += new System.EventHandler(this.trackBarSetPointMin_Scroll);
            // 
            // labelmin
            // 
            this.labelmin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelmin.AutoSize = true;
            this.labelmin.Location = new System.Drawing.Point(16, 116);
            this.labelmin.Name = "labelmin";
            this.labelmin.Size = new System.Drawing.Size(313, 13);
            this.labelmin.TabIndex = 2;
            this.labelmin.Text = "Select minimum brightness with no flickering effect";
            // 
            // buttonStopDriving
            // 
            this.buttonStopDriving.Location = new System.Drawing.Point(6, 73);
            this.buttonStopDriving.Name = "buttonStopDriving";
            this.buttonStopDriving.Size = new System.Drawing.Size(170, 25);
            this.buttonStopDriving.TabIndex = 33;
            this.buttonStopDriving.Text = "Stop Drive";
            this.buttonStopDriving.UseVisualStyleBackColor = true;
            this.buttonStopDriving.Click += new System.EventHandler(this.buttonStopDriving_Click);
            // 
            // buttonDriveLeading
            // 
            this.buttonDriveLeading.Location = new System.Drawing.Point(6, 42);
            this.buttonDriveLeading.Name = "buttonDriveLeading";
            this.buttonDriveLeading.Size = new System.Drawing.Size(170, 25);
            this.buttonDriveLeading.TabIndex = 32;
            this.buttonDriveLeading.Text = "Leading Drive";
            this.buttonDriveLeading.UseVisualStyleBackColor = true;
            this.buttonDriveLeading.Click += new System.EventHandler(this.buttonDriveLeading_Click);
            // 
            // buttonDriveTrailing
            // 
            this.buttonDriveTrailing.Location = new System.Drawing.Point(6, 11);
            this.buttonDriveTrailing.Name = "buttonDriveTrailing";
            this.buttonDriveTrailing.Size = new System.Drawing.Size(170, 25);
            this.buttonDriveTrailing.TabIndex = 31;
            this.buttonDriveTrailing.Text = "Trailing Drive";
            this.buttonDriveTrailing.UseVisualStyleBackColor = true;
            this.buttonDriveTrailing.Click += new System.EventHandler(this.buttonDriveTrailing_Click);
            // 
            // panelAutoTest
            // 
            this.panelAutoTest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAutoTest.Controls.Add(this.labelAutoTestResult);
            this.panelAutoTest.Controls.Add(this.textBoxAutoTestWarnings);
            this.panelAutoTest.Controls.Add(this.textBoxAutoTestResult);
            this.panelAutoTest.Controls.Add(this.labelAutoTestWarnings);
            this.panelAutoTest.Location = new System.Drawing.Point(220, 16);
            this.panelAutoTest.Name = "panelAutoTest";
            this.panelAutoTest.Size = new System.Drawing.Size(737, 363);
            this.panelAutoTest.TabIndex = 23;
            // 
            // labelAutoTestResult
            // 
            this.labelAutoTestResult.AutoSize = true;
            this.labelAutoTestResult.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelAutoTestResult.Location = new System.Drawing.Point(13, 9);
            this.labelAutoTestResult.Name = "labelAutoTestResult";
            this.labelAutoTestResult.Size = new System.Drawing.Size(73, 13);
            this.labelAutoTestResult.TabIndex = 23;
            this.labelAutoTestResult.Text = "Test result";
            // 
            // textBoxAutoTestWarnings
            // 
            this.textBoxAutoTestWarnings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAutoTestWarnings.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxAutoTestWarnings.Location = new System.Drawing.Point(93, 36);
            this.textBoxAutoTestWarnings.Multiline = true;
            this.textBoxAutoTestWarnings.Name = "textBoxAutoTestWarnings";
            this.textBoxAutoTestWarnings.ReadOnly = true;
            this.textBoxAutoTestWarnings.Size = new System.Drawing.Size(629, 113);
            this.textBoxAutoTestWarnings.TabIndex = 29;
            // 
            // textBoxAutoTestResult
            // 
            this.textBoxAutoTestResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAutoTestResult.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxAutoTestResult.Location = new System.Drawing.Point(93, 6);
            this.textBoxAutoTestResult.Name = "textBoxAutoTestResult";
            this.textBoxAutoTestResult.ReadOnly = true;
            this.textBoxAutoTestResult.Size = new System.Drawing.Size(629, 20);
            this.textBoxAutoTestResult.TabIndex = 26;
            // 
            // labelAutoTestWarnings
            // 
            this.labelAutoTestWarnings.AutoSize = true;
            this.labelAutoTestWarnings.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelAutoTestWarnings.Location = new System.Drawing.Point(13, 39);
            this.labelAutoTestWarnings.Name = "labelAutoTestWarnings";
            this.labelAutoTestWarnings.Size = new System.Drawing.Size(73, 13);
            this.labelAutoTestWarnings.TabIndex = 28;
            this.labelAutoTestWarnings.Text = "Warnings!!!";
            // 
            // backgroundWorker_TestLoad
            // 
            this.backgroundWorker_TestLoad.WorkerSupportsCancellation = true;
            this.backgroundWorker_TestLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_TestLoad_DoWork);
            // 
            // backgroundWorker_TestCurrent
            // 
            this.backgroundWorker_TestCurrent.WorkerSupportsCancellation = true;
            this.backgroundWorker_TestCurrent.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_TestCurrent_DoWork);
            // 
            // backgroundWorker_RealTime
            // 
            this.backgroundWorker_RealTime.WorkerSupportsCancellation = true;
            this.backgroundWorker_RealTime.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_RealTime_DoWork);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ExportLog
            // 
            this.ExportLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportLog.Location = new System.Drawing.Point(756, 90);
            this.ExportLog.Name = "ExportLog";
            this.ExportLog.Size = new System.Drawing.Size(87, 25);
            this.ExportLog.TabIndex = 24;
            this.ExportLog.Text = "Export Log";
            this.ExportLog.UseVisualStyleBackColor = true;
            this.ExportLog.Visible = false;
            this.ExportLog.Click += new System.EventHandler(this.ExportLog_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "txt";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // buttonRefreshInterfaces
            // 
            this.buttonRefreshInterfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefreshInterfaces.Location = new System.Drawing.Point(849, 30);
            this.buttonRefreshInterfaces.Name = "buttonRefreshInterfaces";
            this.buttonRefreshInterfaces.Size = new System.Drawing.Size(131, 25);
            this.buttonRefreshInterfaces.TabIndex = 25;
            this.buttonRefreshInterfaces.Text = "Refresh Interfaces";
            this.buttonRefreshInterfaces.UseVisualStyleBackColor = true;
            this.buttonRefreshInterfaces.Click += new System.EventHandler(this.buttonRefreshInterfaces_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 512);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(992, 22);
            this.statusStrip1.TabIndex = 27;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(71, 17);
            this.toolStripStatusLabel1.Text = "No connection";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(21, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(992, 24);
            this.menuStrip1.TabIndex = 26;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // DimmerLoadTester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 534);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonRefreshInterfaces);
            this.Controls.Add(this.ExportLog);
            this.Controls.Add(this.comboBoxChannel);
            this.Controls.Add(this.ChannelLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonDisconnect);
            this.Controls.Add(this.textBoxPhyList);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.comboBoxIface);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "DimmerLoadTester";
            this.Text = "Dimmer Load Tester Lordefen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DM0xA02CYTEZALoadTester_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DM0xA02CYTEZALoadTester_FormClosed);
            this.Load += new System.EventHandler(this.DM0xA02CYTEZALoadTester_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelTestCurrent.ResumeLayout(false);
            this.panelTestCurrent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartWaveform)).EndInit();
            this.panelEtsSettings.ResumeLayout(false);
            this.panelEtsSettings.PerformLayout();
            this.panelTestBright.ResumeLayout(false);
            this.panelTestBright.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSetPointMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSetPointMin)).EndInit();
            this.panelAutoTest.ResumeLayout(false);
            this.panelAutoTest.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Control fields created by InitializeComponent; the handlers and GuiState reach the
        /// screen only through these.
        /// </summary>
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.Label ChannelLabel;
        private System.Windows.Forms.ComboBox comboBoxChannel;
        private System.Windows.Forms.TextBox textBoxPhyList;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.ComboBox comboBoxIface;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonAutoTest;
        private System.Windows.Forms.Button buttonResetTest;
        private System.Windows.Forms.Button buttonMinMaxBrightness;
        private System.Windows.Forms.Button buttonTestLeading;
        private System.Windows.Forms.Button buttonTestTrailing;
        private System.Windows.Forms.Button buttonShowEtsSettings;
        private System.ComponentModel.BackgroundWorker backgroundWorker_TestLoad;
        private System.ComponentModel.BackgroundWorker backgroundWorker_TestCurrent;
        private System.Windows.Forms.Panel panelTestCurrent;
        private System.Windows.Forms.Panel panelAutoTest;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartWaveform;
        private System.Windows.Forms.TextBox textBoxPeakCurrentDetected;
        private System.Windows.Forms.Label labelPeakCurrentDetected;
        private System.Windows.Forms.Label labelAutoTestResult;
        private System.Windows.Forms.TextBox textBoxAutoTestWarnings;
        private System.Windows.Forms.Label labelMaxDevices;
        private System.Windows.Forms.Label labelTestNumOfDevices;
        private System.Windows.Forms.TextBox textBoxAutoTestResult;
        private System.Windows.Forms.Label labelAutoTestWarnings;
        private System.Windows.Forms.ListBox listBoxNumberOfDevices;
        private System.Windows.Forms.Panel panelTestBright;
        private System.Windows.Forms.TrackBar trackBarSetPointMax;
        private System.Windows.Forms.Button buttonConfirmSelection;
        private System.Windows.Forms.Button buttonStopDriving;
        private System.Windows.Forms.Button buttonDriveLeading;
        private System.Windows.Forms.Button buttonDriveTrailing;
        private System.ComponentModel.BackgroundWorker backgroundWorker_RealTime;
        private System.Windows.Forms.Panel panelEtsSettings;
        private System.Windows.Forms.TextBox textBoxEtsSettings;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label MaximumSetting;
        private System.Windows.Forms.Label MinimumSetting;
        private System.Windows.Forms.Button ExportLog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label labelmax;
        private System.Windows.Forms.Label labelmin;
        private System.Windows.Forms.TrackBar trackBarSetPointMin;
        private System.Windows.Forms.Button buttonRefreshInterfaces;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.TextBox textBoxWattPerLamp;
        private System.Windows.Forms.Label labelPwrPerDevices;
        private System.Windows.Forms.TextBox textBoxMaxDevices;
        private System.Windows.Forms.Label label1Waring;
        #endregion
    }
}
