/*
 * Scenes: creating, changing and deleting them, the value each member takes, and the scene engine
 * that numbers them on the bus. A function can be in a scene when its channel type (or the load's)
 * names the kind of value it takes.
 */
using System.Linq;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public static class SceneDesigner
    {
        public static Scene CreateScene(Installation installation, string name)
        {
            var scene = new Scene { Name = name };
            scene.Link = new Link { Name = name, LinkType = LinkType.Scene, Installation = installation, Scene = scene };
            installation.Scenes.Add(scene);
            installation.IsDirty = true;
            return scene;
        }

        /// <summary>
        /// Records a change of the scene: its link takes its name, and its devices need their
        /// scenes programmed again.
        /// </summary>
        public static void ModifyScene(Scene scene)
        {
            scene.Link.Name = scene.Name;
            scene.Link.Description = scene.Description;
            MarkDevices(scene);
            if (scene.Installation != null)
                scene.Installation.IsDirty = true;
        }

        public static void DeleteScene(Installation installation, Scene scene)
        {
            MarkDevices(scene);
            installation.Scenes.Remove(scene);
            installation.GroupAddresses.RemoveAll(a => a.LinkId == scene.Link.Id);
            installation.IsDirty = true;
        }

        /// <summary>
        /// Sets the value the function takes at the index (1: main value, 2: second value).
        /// </summary>
        public static void SetActuatorValue(Scene scene, IFunction function, int index, string value)
        {
            var existing = scene.GetValue(function, index);
            if (existing == null)
                scene.Values.Add(new SceneValue { FunctionId = function.Id, Index = index, Value = value });
            else
                existing.Value = value;
            ModifyScene(scene);
        }

        /// <summary>
        /// The kind of value the function (or load) takes in a scene; None when it takes no part.
        /// </summary>
        public static SceneValueType GetSceneValueType(IFunction function) =>
            function?.Channel?.Type?.SceneType ?? SceneValueType.None;

        /// <summary>
        /// Scenes are run by the bus devices themselves (numbered scenes).
        /// </summary>
        public static void ApplyCytezaEngine(Scene scene)
        {
            scene.Engine = CytezaSceneEngine.Name;
            if (scene.Installation != null)
                scene.Installation.IsDirty = true;
        }

        public static SceneEngine CreateEngine(Scene scene) =>
            scene.Engine == CytezaSceneEngine.Name ? new CytezaSceneEngine(scene) : new SceneEngine(scene);

        /// <summary>
        /// Every device of every scene needs its scenes programmed again.
        /// </summary>
        public static void ApplyScenes(Installation installation)
        {
            foreach (var scene in installation.Scenes)
                MarkDevices(scene);
            installation.IsDirty = true;
        }

        private static void MarkDevices(Scene scene)
        {
            foreach (var device in scene.Link.GetFunctions().Select(f => f.GetDevice()).OfType<BusDevice>().Distinct())
                device.BusState |= BusDeviceBusState.ApplySceneProgramming;
        }
    }

    /// <summary>
    /// What runs a scene; this one takes any function that has a scene value type.
    /// </summary>
    public class SceneEngine
    {
        public SceneEngine(Scene scene)
        {
            Scene = scene;
        }

        public Scene Scene { get; }

        public virtual bool IsValidSceneFunction(IFunction function) =>
            SceneDesigner.GetSceneValueType(function) != SceneValueType.None;
    }

    /// <summary>
    /// Scenes run by the bus devices: each scene has a number from 1 to 64, and a channel takes
    /// part in as many scenes as its type has slots for.
    /// </summary>
    public class CytezaSceneEngine : SceneEngine
    {
        public const string Name = "Cyteza";
        public const int MaxSceneNumber = 64;

        public CytezaSceneEngine(Scene scene) : base(scene)
        {
        }

        /// <summary>
        /// The lowest scene number no scene of the installation holds; 0 when all are taken.
        /// </summary>
        public static int GetUnusedSceneNumber(Installation installation)
        {
            var used = installation.Scenes.Select(s => s.Number).ToList();
            return Enumerable.Range(1, MaxSceneNumber).FirstOrDefault(n => !used.Contains(n));
        }

        /// <summary>
        /// Whether the function already takes part in as many scenes as its channel type has
        /// slots for.
        /// </summary>
        public static bool HasTooFewSceneSlots(IFunction function)
        {
            int slots = function?.Channel?.Type?.SceneSlots ?? 0;
            if (slots == 0)
                return false;
            var installation = function.GetDevice()?.Installation;
            return installation != null && installation.Scenes.Count(s => s.Link.GetMember(function) != null) >= slots;
        }

        /// <summary>
        /// Puts the function under the scene preset of its channel type, when it has one and the
        /// function is not already under a scene preset.
        /// </summary>
        public static void PrepareForScene(IFunction function)
        {
            if (function?.Preset?.IsScene == true)
                return;
            var scenePreset = function?.Channel?.Type?.Presets.FirstOrDefault(p => p.IsScene);
            if (scenePreset != null)
                BusFunctionDesigner.ApplyPreset(function, scenePreset);
        }

        public void SetNumber(int number)
        {
            Scene.Number = number;
            if (Scene.Installation != null)
                Scene.Installation.IsDirty = true;
        }
    }
}
