/*
 * Registers the generator's services with Autofac, pairing each implementation with the interface
 * its consumers ask for. The aliases above make MarketLanguage, ProductValidator and
 * TechnicalInfoValidator resolve to the ContainerGenerator types, whatever the other imported
 * namespaces contain.
 */
using Autofac;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators;
using Cyteza.Ets.OnlineCatalog.Download.Export;
using MarketLanguage = Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.MarketLanguage;
using ProductValidator = Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators.ProductValidator;
using TechnicalInfoValidator = Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators.TechnicalInfoValidator;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator
{
    public class IoCModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Per dependency means every component that asks for a reporter gets its own empty
            // MemoryValidationResultReporter. Messages are shared only when the same instance is
            // passed along explicitly.
            builder.RegisterType<MemoryValidationResultReporter>().As<IValidationResultReporter>().InstancePerDependency();

            // Most services are one instance per lifetime scope, so components resolved in the
            // same scope share them.
            builder.RegisterType<ExcelSheetDescriptor>().As<IBulkDescriptor>().InstancePerLifetimeScope();

            builder.RegisterType<ContainerGenerator>().As<IContainerGenerator>().InstancePerLifetimeScope();

            builder.RegisterType<JsonSerializer>().As<ISerializer>().InstancePerLifetimeScope();
            builder.RegisterType<XmlDeserializer>().As<IDeserializer>().InstancePerLifetimeScope();

            builder.RegisterType<ContainerPacker>().As<IContainerPacker>().InstancePerLifetimeScope();
            builder.RegisterType<ContainerPathResolver>().As<IContainerPathResolver>().InstancePerLifetimeScope();
            builder.RegisterType<PathResolver>().As<IPathResolver>().InstancePerLifetimeScope();
            builder.RegisterType<FileReader>().As<IFileReader>().InstancePerLifetimeScope();
            // No lifetime is given here or for XmlDeserializerReader, so Autofac's default applies
            // and each resolve builds a new instance. Generator is registered as itself, not as an
            // interface.
            builder.RegisterType<Generator>();

            builder.RegisterType<XmlDeserializerReader>().As<IDeserializerReader>();

            builder.RegisterType<BulkUploadJsonValidator>().As<IValidator<Data.BulkUploadJson>>().InstancePerLifetimeScope();

            builder.RegisterType<MarketLanguageValidator>().As<IValidator<MarketLanguage>>().InstancePerLifetimeScope();
            builder.RegisterType<ProductValidator>().As<IValidator<Data.Product>>().InstancePerLifetimeScope();
            builder.RegisterType<TechnicalInfoValidator>().As<IValidator<Data.TechnicalInfo>>().InstancePerLifetimeScope();
            builder.RegisterType<InfoBaseValidator<Data.ExtraInfo>>().As<IValidator<Data.InfoBase<Data.ExtraInfo>>>().InstancePerLifetimeScope();
            builder.RegisterType<InfoBaseValidator<Data.TechnicalInfo>>().As<IValidator<Data.InfoBase<Data.TechnicalInfo>>>().InstancePerLifetimeScope();

            // Comment gets two validators under different service types: CommentValidator as
            // IValidator<Comment>, and the generic TextBaseValidator<Comment> as
            // IValidator<TextBase<Comment>>. Generic validators are closed over each data type one
            // by one.
            builder.RegisterType<CommentValidator>().As<IValidator<Data.Comment>>().InstancePerLifetimeScope();
            builder.RegisterType<TextBaseValidator<Data.Description>>().As<IValidator<Data.TextBase<Data.Description>>>().InstancePerLifetimeScope();
            builder.RegisterType<TextBaseValidator<Data.Comment>>().As<IValidator<Data.TextBase<Data.Comment>>>().InstancePerLifetimeScope();
        }
    }
}
