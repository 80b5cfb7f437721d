/*
 * Holds the sensor selection handed in by the brightness channel so an info view can bind to it.
 */
using Autofac.Core;
using lanleLor.Base.ViewModels;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.ViewModels
{
    public class BrightnessInfoViewModel : ViewModelBase
    {
        public SensorSelection SensorSelection { get; private set; }

        public BrightnessInfoViewModel(SensorSelection sensorSelection)
        {
            SensorSelection = sensorSelection;
        }
    }
}
