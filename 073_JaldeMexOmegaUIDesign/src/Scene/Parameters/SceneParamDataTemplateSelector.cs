/*
 * Chooses one of three templates for a SceneParameters item by its parameter count: one template
 * for more than one, one for exactly one, and one for none. A template that was never assigned is
 * returned as null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Scene.Parameters
{
    /// <summary>
    /// Data template selector for Scene Parameters
    /// </summary>
    public class SceneParamDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SceneNoParamTemplate
        {
            get;
            set;
        }

        public DataTemplate SceneSingleParamTemplate
        {
            get;
            set;
        }

        public DataTemplate SceneMultiParamTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object sender, DependencyObject container)
        {
            var sceneParameters = sender as SceneParameters;

            // Any other item, including null, throws ArgumentException.
            if (sceneParameters == null)
            {
                throw new ArgumentException("sender");
            }

            // Example: a count of 3 gives the multi template, 1 gives the single template, and 0
            // gives the no-parameter template.
            if (sceneParameters.Parameters.Count > 1)
            {
                return SceneMultiParamTemplate;
            }
            if (sceneParameters.Parameters.Count == 1)
            {
                return SceneSingleParamTemplate;
            }
            return SceneNoParamTemplate;
        }
    }
}
