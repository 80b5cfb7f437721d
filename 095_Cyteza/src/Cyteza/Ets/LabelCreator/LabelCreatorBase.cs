/*
 * Holds the labels, template path and multi-select flag that a label output back end needs.
 * Subclasses produce the output in Run. Labels can only be set through the constructor.
 */
namespace Cyteza.Ets.LabelCreator
{
    public abstract class LabelCreatorBase
    {
        protected LabelCollection Labels { get; private set; }

        protected string TemplatePath { get; set; }

        protected bool IsMultiSelect { get; set; }

        public LabelCreatorBase(LabelCollection labels, string templatePath, bool isMultiSelect)
        {
            Labels = labels;
            TemplatePath = templatePath;
            IsMultiSelect = isMultiSelect;
        }

        public abstract void Run();
    }

}
