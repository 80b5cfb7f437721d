using Autofac;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;
using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Impl.AppMetrics;
using Cyteza.Ets.Telemetry.Impl.AppMetrics.Services;
using Cyteza.Ets.Telemetry.Impl.Core.Configuration;
using Cyteza.Ets.Telemetry.Impl.Core.Serializer;
using Cyteza.Ets.Telemetry.Impl.Core.Services;
using Cyteza.Ets.Telemetry.Impl.Logging;
using Cyteza.Ets.Telemetry.Impl.Windows;

namespace Autofac
{
    /// <summary>
    ///     Defines extension methods that helps to register the telemetry services within an application that uses autofac ioc container
    /// </summary>
    public static class ContainerBuilderTelemetryExtensions
    {
        /// <summary>
        ///     Registers the types that implements the appmetrics telemetry services. 
        /// </summary>
        /// <param name="builder">The builder instance whom will register the types.</param>
        public static void AddAppMetricsTelemetryServices(this ContainerBuilder builder)
        {
            RegisterAppMetricsTelemetryContext(builder);
            RegisterLogContext(builder);

            builder.RegisterType<MetricSnapshotProvider>().As<ISnapshotProvider<IMetricSnapshot>>().SingleInstance();
            builder.RegisterType<LogSnapshotProvider>().As<ISnapshotProvider<ILogSnapshot>>().As<ILogSnapshotProvider>().SingleInstance();
            builder.RegisterType<TimestampedJsonFileStreamProvider>().As<ISerializationStreamProvider>().SingleInstance();

            builder.RegisterType<JsonMetricsWriterService>().As<ISnapshotWriterService<IMetricSnapshot>>().SingleInstance();
            builder.RegisterType<JsonLogWriterService>().As<ISnapshotWriterService<ILogSnapshot>>().SingleInstance();
            builder.RegisterType<DefaultGlobalTelemetryProvider>().AsImplementedInterfaces().SingleInstance();

            RegisterDefaultTelemetryConfiguration(builder);

            builder.RegisterType<MetricsWriterBackgroundService>().AsSelf().SingleInstance();
            builder.RegisterType<LogWriterBackgroundService>().AsSelf().SingleInstance();
            builder.RegisterType<WindowsUploaderProcessStarter>().As<IUploaderProcessStarter>().SingleInstance();
            builder.RegisterType<UploadService>().As<IUploadService>().SingleInstance();
        }

        /// <summary>
        ///     Registers the type that implements the telemetry context.
        /// </summary>
        /// <param name="builder">The builder instance whom will register the types.</param>
        public static void RegisterAppMetricsTelemetryContext(this ContainerBuilder builder)
        {
            builder.RegisterType<AppMetricsTelemetryContext>().AsSelf().As<ITelemetryContext>().SingleInstance();
        }

        /// <summary>
        ///     Registers a default instance of telemetry configuration type to the builder
        /// </summary>
        /// <param name="builder">The builder instance whom will register the types.</param>
        public static void RegisterDefaultTelemetryConfiguration(this ContainerBuilder builder)
        {
            builder.RegisterTelemetryConfiguration(new DefaultMetricsConfiguration());
        }

        /// <summary>
        ///     Registers the type that implements the logging context.
        /// </summary>
        /// <param name="builder">The builder instance whom will register the types.</param>
        public static void RegisterLogContext(this ContainerBuilder builder)
        {
            builder.RegisterType<LoggingContext>().AsSelf().As<ILoggingContext>().SingleInstance();
        }

        /// <summary>
        ///     Registers an instance of the telemetry configuration.
        /// </summary>
        /// <param name="builder">The builder instance whom will register the types.</param>
        /// <param name="configuration">The configuration instance to register.</param>
        public static void RegisterTelemetryConfiguration(this ContainerBuilder builder, ITelemetryConfiguration configuration)
        {
            builder.RegisterInstance(configuration).AsImplementedInterfaces().SingleInstance();
        }
    }
}
