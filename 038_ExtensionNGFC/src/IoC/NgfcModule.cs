/*
 * Registers the extension's components with Autofac for one device type T. The device and its view
 * model live once per lifetime scope, the parsing, dependency-evaluation and communication
 * services are shared singletons, and the dependency checker is created anew on every resolve. As
 * a result, the scoped view model sees the device of its own scope, while all scopes share one
 * session and one set of services. Each interface is registered exactly once, so the order of the
 * calls below doesn't decide which implementation Autofac returns.
 */
using Autofac;
using Pellabex.Binary.Layout;
using Pellabex.Communication.Parser;
using Pellabex.Communication.Parser.FlexibleFileFormat;
using Pellabex.Communication.Parser.Strategies;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Pellabex.Provider;
using Pellabex.Utils;
using Pellabex.Xml.Processing;
using Pellabex.Xml.Processing.Dependencies;
using Pellabex.Xml.Processing.Dependencies.Evaluator;
using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Operators;
using Extension.NGFC.Communication.Services;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.ViewModels;
using Extension.NGFC.Xml;
using Extension.NGFC.Xml.Interfaces;
using lanleLor.Base.Help;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.IoC
{
    /// <summary>
    /// The extension's scope: the device, its view model and the services over 033's protocol. The
    /// services get their dependency checker through a property, and the checker reaches them again
    /// (evaluator, parameter resolver, parameter services), so the property is set once the services
    /// exist (AllowCircularDependencies; current Autofac refuses the cycle otherwise).
    /// </summary>
    internal class NgfcModule<T> : Module
        where T : NgfcDevice
    {
        #region Protected

        /// <summary>
        /// Autofac calls this when the module is registered on a ContainerBuilder; it only adds
        /// registrations, and nothing is built or resolved here.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // device:
            builder.RegisterType<T>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // view-model:
            builder.RegisterType<NgfcExtensionViewModel<T>>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // From here on the registrations use SingleInstance: one instance per container,
            // created on first resolve and handed to every lifetime scope. The device and view
            // model above, by contrast, are built again in each child scope.
            builder.RegisterType<DescriptionProvider>()
                .As<IDeviceDescriptionProvider>()
                .SingleInstance();

            builder.RegisterType<CultureInformationProvider>()
                .As<ICultureInformationProvider>()
                .SingleInstance();

            builder.RegisterType<HelpUtils>()
                .As<IHelpUtils>()
                .SingleInstance();

            builder.RegisterType<XmlFileStreamProvider>()
                .As<IXmlFileStreamProvider>()
                .SingleInstance();

            // Putting SingleInstance before or after As makes no difference; both orders set up
            // the same registration.
            builder.RegisterType<ExternalDataSerializer>()
                .SingleInstance()
                .As<IExternalDataSerializer>();

            builder.RegisterType<Pipeline>()
                .As<IPipeline>()
                .SingleInstance();

            builder.RegisterType<OperatorFactory>()
                .As<IOperatorFactory>()
                .SingleInstance();

            builder.RegisterType<OperandFactory>()
                .As<IOperandFactory>()
                .SingleInstance();

            builder.RegisterType<DependencyEvaluator>()
                .As<IDependencyEvaluator>()
                .SingleInstance();

            builder.RegisterType<GenericRequestCreator>()
                .As<IRequestCreator>()
                .SingleInstance();

            builder.RegisterType<ExternalDataProvider>()
                .As<IExternalDataProvider>()
                .SingleInstance();

            // NgfcParameterResolver is built through its constructor from IRequestCreator and
            // INgfcParameterServices, and NgfcDependencyIndexEvaluator in turn from
            // INgfcParameterResolver. Both are singletons, so every dependency checker shares the
            // same pair.
            builder.RegisterType<NgfcParameterResolver>()
                .As<INgfcParameterResolver>()
                .SingleInstance();

            builder.RegisterType<NgfcDependencyIndexEvaluator>()
                .As<INgfcDependencyIndexEvaluator>()
                .SingleInstance();

            builder.RegisterType<BinaryParser>()
                .As<IBinaryParser>()
                .SingleInstance();

            builder.RegisterType<FlexibleFileFormatReader>()
                .SingleInstance()
                .As<IFlexibleFileFormatReader>();

            builder.RegisterType<ParsingStrategyFactory>()
                .SingleInstance()
                .As<IParsingStrategyFactory>();

            builder.RegisterType<BinaryLayoutBuilder>()
                .SingleInstance()
                .As<ILayoutBuilder>();

            builder.RegisterType<DependencyResolver>()
                .SingleInstance()
                .As<IDependencyResolver>();

            builder.RegisterType<OperationCreator>()
                .SingleInstance()
                .As<IOperationCreator>();

            // A single ISession is shared by every service and every lifetime scope that resolves
            // it.
            builder.RegisterType<Session>()
                .SingleInstance()
                .As<ISession>();

            builder.RegisterType<FramesService>()
                .SingleInstance()
                .As<IFramesService>();

            builder.RegisterType<NgfcParameterServices>()
                .SingleInstance()
                .As<INgfcParameterServices>();

            // PropertiesAutowired fills settable properties after the constructor has run, and
            // PreserveSetValues leaves alone any property that already holds a value.
            // AllowCircularDependencies sets the properties only once the instance has been
            // activated, so a property can point back to a component that is still being resolved.
            // The eight service registrations that follow use the same options.
            builder.RegisterType<NgfcBlindService>()
                .SingleInstance()
                .As<INgfcBlindService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcBlindTemplateService>()
                .SingleInstance()
                .As<INgfcBlindTemplateService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcDeviceService>()
                .SingleInstance()
                .As<INgfcDeviceService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcLogicService>()
                .SingleInstance() 
                .As<INgfcLogicService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcManualService>()
                .SingleInstance()
                .As<INgfcManualService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);
 
            builder.RegisterType<NgfcSafetyService>()
                .SingleInstance()
                .As<INgfcSafetyService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcShutterService>()
                .SingleInstance()
                .As<INgfcShutterService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcShutterTemplateService>()
                .SingleInstance()
                .As<INgfcShutterTemplateService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);

            builder.RegisterType<NgfcSwitchService>()
                .SingleInstance()
                .As<INgfcSwitchService>()
                .PropertiesAutowired(
                    PropertyWiringOptions.PreserveSetValues | PropertyWiringOptions.AllowCircularDependencies);
 
            // The background parameter reader is a singleton without property wiring, so it
            // receives only its constructor dependencies.
            builder.RegisterType<NgfcBackgroundParameterReaderService>()
                .SingleInstance()
                .As<INgfcBackgroundParameterReaderService>();

            // InstancePerDependency gives a fresh NgfcDependencyChecker to each consumer and each
            // resolve, while the description provider and index evaluator it is built from stay
            // shared singletons.
            builder.RegisterType<NgfcDependencyChecker>()
                .As<INgfcDependencyChecker>()
                .InstancePerDependency();
        }

        #endregion
    }
}
