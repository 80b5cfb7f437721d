/*
 * Holds one property of a runtime class: its IRI, its name, the C# type chosen for it and a set of
 * per-type cardinality bounds. The two Validate methods check values against those bounds.
 * ValidateSingle is for properties held as one value and throws on bounds that cannot fit a single
 * value. ValidateList is for list properties: for each bound it counts the values whose runtime
 * type matches, and it returns false, after logging to the console, at the first bound that is not
 * met.
 */
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Converters;
using Cyteza.Kim.KimClassesCore.RuntimeAnnotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyteza.Kim.KimClassesCore.RuntimeClasses
{
    public class RuntimeKimProperty
    {
        public RuntimeKimProperty(Iri originalPropertyIri, string name, GranularCardinalityConstraint granularCardinalityConstraint, LogicalCombinationOf<Type> propertyTypeRestriction, Type actualType)
        {
            Iri = originalPropertyIri;
            Name = name;
            Type = actualType;
            this.granularCardinalityConstraint = granularCardinalityConstraint; 
            PropertyTypeRestriction = propertyTypeRestriction;
        }

        public string Name { get; }

        public Iri Iri { get; }


        /// <summary>
        /// Each TypeInformation entry pairs a type combination with a lowerbound and an upperbound,
        /// and both methods check every entry.
        /// </summary>
        private readonly  GranularCardinalityConstraint granularCardinalityConstraint;

        public LogicalCombinationOf<Type> PropertyTypeRestriction { get; }

        public Type Type { get; }

        /// <summary>
        /// Delegates to the converter, so what counts as native is decided there and not in this
        /// class.
        /// </summary>
        public bool IsTypeANativeCSharpType => RuntimeKimtypeCombinationConverter.IsRuntimeTypeNativeCSharpType(Type);

        /// <summary>
        /// Returns true or throws and never returns false. A null value passes when every
        /// lowerbound is 0, and a non-null value passes when every upperbound is exactly 1.
        /// </summary>
        public bool ValidateSingle(object value)
        {
            
            foreach (var typeConstraint in granularCardinalityConstraint.TypeInformation)
            {
                // A lowerbound above zero means a value is required, so null is rejected here
                // before the upper bounds are checked.
                if (typeConstraint.lowerbound > 0 && value == null)
                {
                    throw new InvalidOperationException("Encountered a null value for a simple single value property " +
                        $"{Name}" + "with lower bound > 0. This should not happen since it should have received a non-nullable type in the C# model.");
                }


                //
                // These validations will not be detected correctly since the API user will
                // have to define a property as a List<int> if we don't have an "exactly one element / int" constraint in the model.

                if (typeConstraint.upperbound > 1)
                {
                    throw new InvalidOperationException($"Encountered an upper bound greater than 0 for property {Name}" +
                        "but the the actual property is not a list inf the C# model");
                }

                // An upperbound of 0 would forbid any value at all, so it is rejected even when
                // the value is null.
                if (typeConstraint.upperbound == 0)
                {
                    throw new InvalidOperationException($"Encountered an upper bound of exactly 0 for property {Name}" +
                       "which doesn't make sense.");
                }
            }

            return true;
        }

        /// <summary>
        /// Example: with a bound of lowerbound 2 and upperbound 3 on int, the values [1, "a", 3]
        /// give two ints, so 2 ≥ 2 and 2 ≤ 3 and the bound passes; the values [1] give only one
        /// int, so the method returns false.
        /// </summary>
        public bool ValidateList(Collection<object> values)
        {
            //
            // Now, we need to validate the cardinality constraints.
            //
            foreach (var typeInformation in granularCardinalityConstraint.TypeInformation)
            {
                // Check lower bound
                if (typeInformation.lowerbound > 0)
                {
                    // Only values whose type matches this entry count toward its bound; other
                    // values are ignored for this entry and are checked only against their own
                    // entries.
                    var correctlyTypedValues = values.Where(v => IsOfType(typeInformation.typecombination, v)).ToList();
                    if (correctlyTypedValues.Count < typeInformation.lowerbound)
                    {
                        Console.WriteLine($"A validation failed because a lowerbound for property {Name} of {typeInformation.lowerbound} on type "
                            + $"{typeInformation.typecombination} was not satisfied, only encountered {correctlyTypedValues.Count} items" + 
                            " ! Todo, add more information in return type instead of logging this. !");
                        return false;
                    }
                }

                // uint.MaxValue acts as "no upper limit", so the matching values are only counted
                // when there is a finite bound to compare against.
                if(typeInformation.upperbound < uint.MaxValue)
                {
                    var correctlyTypedValues = values.Where(v => IsOfType(typeInformation.typecombination, v)).ToList();
                    if(correctlyTypedValues.Count > typeInformation.upperbound)
                    {
                        Console.WriteLine($"A validation failed because an upperbound for property {Name} of {typeInformation.upperbound} on type " + 
                            $"{typeInformation.typecombination} was not satisfied, only encountered {correctlyTypedValues.Count} items" +
                            "Todo, add more information in return type instead of logging this.");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the exact runtime type, so a subclass or an interface implementation does not
        /// match, and null never matches any type.
        /// </summary>
        private static bool IsOfType(LogicalCombinationOf<Type> typeCombination, object instance)
        {
            if (typeCombination is SingleElement<Type> singleElement)
            {
                return instance != null && singleElement.Element == instance.GetType();
            }
            throw new NotImplementedException("This has not been implemented yet due to time constraints");
        }
    }
}
