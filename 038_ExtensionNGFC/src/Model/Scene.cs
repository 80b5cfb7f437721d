using System;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.Model
{
    /// <summary>One scene of a blind or shutter output as the scenes tab lists it.</summary>
    public class Scene : NotifyPropertyChanged
    {
        private string _positionHeight;
        private string _positionSlat;

        public Scene(int number, byte assignedScene, TimeSpan delay, bool moveBuilding, bool isShutter)
        {
            Number = number;
            AssignedScene = assignedScene;
            Delay = delay;
            MoveBuilding = moveBuilding;
            IsShutter = isShutter;
        }

        /// <summary>The scene's number on the output (1-based).</summary>
        public int Number { get; }

        /// <summary>The bus scene number the output's scene answers to.</summary>
        public byte AssignedScene { get; }

        /// <summary>How long the output waits before moving to the scene's position.</summary>
        public TimeSpan Delay { get; }

        /// <summary>Whether the scene is used ("move building").</summary>
        public bool MoveBuilding { get; }

        public bool IsShutter { get; }

        /// <summary>The height the output moves to for the scene, as read from the device and rendered.</summary>
        public string PositionHeight
        {
            get => _positionHeight;
            set { _positionHeight = value; OnPropertyChanged(); }
        }

        /// <summary>The slat position for the scene, rendered ("-" without slats).</summary>
        public string PositionSlat
        {
            get => _positionSlat;
            set { _positionSlat = value; OnPropertyChanged(); }
        }
    }

    /// <summary>The predefined positions 1-4 and the working position of an output, rendered (height or slat).</summary>
    public class PredefinedPosition
    {
        public PredefinedPosition(string name, string position1, string position2, string position3, string position4, string workingPosition)
        {
            Name = name;
            Position1 = position1;
            Position2 = position2;
            Position3 = position3;
            Position4 = position4;
            WorkingPosition = workingPosition;
        }

        public string Name { get; }
        public string Position1 { get; }
        public string Position2 { get; }
        public string Position3 { get; }
        public string Position4 { get; }
        public string WorkingPosition { get; }
    }
}
