/*
 * Scenes: a named set of values that the actuators of the scene take when it is called. A scene
 * has its own link (LinkType.Scene) whose members are the functions it drives, and keeps per
 * member and index (1: the main value, 2: a second one such as a slat angle) the value to take.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Welsaria.Omega.Core.Model
{
    /// <summary>
    /// The kind of value a function takes in a scene (from its channel type, or from the load).
    /// </summary>
    public enum SceneValueType
    {
        None,
        OnOffType,
        DimmingType,
        ShutterType,
        ShutterSimpleType,
        HVACModeType,
        BlindIndex1,
        OnOffValue,
        DimmerOnOffValue,
        OnOffAlertValue,
        OpenCloseValue,
        PercentValue,
        WindowValue,
    }

    public class SceneValue
    {
        public int FunctionId { get; set; }
        public int Index { get; set; }
        public string Value { get; set; }
    }

    public class Scene
    {
        public int Id { get; set; } = Ids.Next();
        public string Name { get; set; }
        public string Description { get; set; }
        public string[] Categories { get; set; } = new string[0];

        /// <summary>
        /// The scene number on the bus (1 to 64).
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The engine that runs the scene (see SceneDesigner.CreateEngine).
        /// </summary>
        public string Engine { get; set; }
        public Link Link { get; set; }
        public List<SceneValue> Values { get; } = new List<SceneValue>();

        [JsonIgnore]
        public Installation Installation => Link?.Installation;

        /// <summary>
        /// The value the function takes at the index; null when none is set.
        /// </summary>
        public SceneValue GetValue(IFunction function, int index) =>
            Values.FirstOrDefault(v => v.FunctionId == function?.Id && v.Index == index);
    }
}
