/*
 * Builds an immutable context path for validation messages. Add returns a new state holding a copy
 * of the labels plus one more, so sibling branches never see each other's labels.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public class ValidationState
    {
        private readonly List<string> _states;

        private ValidationState()
            : this(new List<string>())
        {
        }

        private ValidationState(List<string> state)
        {
            _states = state;
        }

        public static ValidationState Create()
        {
            return new ValidationState();
        }

        public ValidationState Add(string currentObject, params object[] args)
        {
            var clone = new List<string>(_states) { string.Format(currentObject, args) };
            return new ValidationState(clone);
        }

        public string ToString(string message)
        {
            var statePath = ToString();
            // Example: Create().Add("Product {0}", "A").Add("Comment") with 'no text' gives
            // 'Product A -> Comment: no text'; an empty state gives just 'no text'.
            return string.IsNullOrEmpty(statePath)
                ? string.Format("{0}", message)
                : string.Format("{0}: {1}", ToString(), message);
        }

        public string ToString(string message, params object[] args)
        {
            return ToString(string.Format(message, args));
        }

        public override string ToString()
        {
            return string.Join(" -> ", _states);
        }
    }
}
