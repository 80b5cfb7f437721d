/*
 * Pairs the entity, properties and values of a CombinedClassInformation with a ClassKind and links
 * it to superclass nodes. TransitiveSuperClasses walks that graph depth-first to list every
 * ancestor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;

public class TaggedClassInformation
{
    public TaggedClassInformation(CombinedClassInformation classInformation, ClassKind kind)
    {
        // This is only a null check: the parameter is reassigned, not kept.
        classInformation = classInformation ?? throw new ArgumentNullException("classInformation");
        this.KimEntity = classInformation.KimEntity;
        this.Properties = classInformation.Properties;
        this.Values = classInformation.Values;
        this.Kind = kind;
    }

    public ClassKind Kind { get; set; }
    public KimEntityTypeInformation KimEntity { get; }
    public IEnumerable<ClassPropertyInformationPart> Properties { get; }
    public IEnumerable<ClassInformationValuePart> Values { get; }
    
    public IEnumerable<TaggedClassInformation> SuperClasses
    {
        get { return this.superClasses; }
    }

    private List<TaggedClassInformation> superClasses = new List<TaggedClassInformation>();

    public void AddSuperClassTemplate(TaggedClassInformation template)
    {
        this.superClasses.Add(template);
    }
    
    public IEnumerable<TaggedClassInformation> TransitiveSuperClasses(bool includeSelf)
    {
        List<TaggedClassInformation> superClasses = new List<TaggedClassInformation>();
        if(includeSelf && !superClasses.Contains(this))
        {
            superClasses.Add(this);
        }

        foreach(TaggedClassInformation superClass in this.superClasses)
        {
            superClasses.Add(superClass);
            // Nested calls pass false so that only the outermost node can appear as itself.
            // Example: C over B and A, with B over A, gives B, A, A, which Distinct reduces to B,
            // A in first-seen order.
            superClasses.AddRange(superClass.TransitiveSuperClasses(false));
        }

        return superClasses.Distinct();
    }


}
