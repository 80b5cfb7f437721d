/*
 * Defines one enumeration of quantity kinds, nested in the static partial class Vocabularies, so
 * code refers to it as Vocabularies.QUDTQuantity. Each member's number comes only from its
 * position in the list. Where a name's display text contains hyphens, the identifier uses
 * underscores and a DescriptionAttribute from System.ComponentModel holds the hyphenated text.
 * ToString, Enum.Parse and Enum.GetNames use only identifiers, so the hyphenated text can be read
 * only through reflection on the member's field. Members without the attribute have their
 * identifier as their only text.
 */
using System;
using System.ComponentModel;

namespace Cyteza.Kim.Vocabularies.Predefined
{
    public static partial class Vocabularies
    {
        /// <summary>
        /// No underlying type or explicit values are given, so the type is int and members count up
        /// from 0 in declaration order. For example, AbsoluteActivity is 0 and CelsiusTemperature
        /// is 88. Since the numbers depend on position, inserting, removing or reordering any
        /// member renumbers every member after it. That changes what any stored or exchanged
        /// integer means. There is no Flags attribute, so each value names one quantity and values
        /// are not built to be combined with bitwise operators.
        /// </summary>
        public enum QUDTQuantity
        {
            /// <summary>
            /// A cast from an integer that matches no member, such as (QUDTQuantity)5000, still
            /// compiles and runs. Enum.IsDefined returns false for it and ToString returns the
            /// digits "5000". Integers coming from outside therefore need a range or IsDefined
            /// check before they are trusted as quantities.
            /// </summary>
            AbsoluteActivity,
            AbsoluteHumidity,
            AbsorbedDose,
            AbsorbedDoseRate,
            Absorptance,
            /// <summary>
            /// Acceleration is 5 (AbsoluteActivity 0, AbsoluteHumidity 1, AbsorbedDose 2,
            /// AbsorbedDoseRate 3, Absorptance 4). A new member placed before it would make it 6. A
            /// member appended after WorkFunction leaves every existing number unchanged.
            /// </summary>
            Acceleration,
            AccelerationOfGravity,
            AcceptorDensity,
            AcceptorIonizationEnergy,
            AcousticImpedance,
            Action,
            ActionTime,
            ActiveEnergy,
            ActivePower,
            Activity,
            ActivityCoefficient,
            ActivityConcentration,
            ActivityThresholds,
            Adaptation,
            Admittance,
            AlphaDisintegrationEnergy,
            Altitude,
            AmbientPressure,
            AmountOfSubstance,
            AmountOfSubstanceConcentrationOfB,
            AmountOfSubstanceFractionOfB,
            AmountOfSubstancePerUnitMass,
            AmountOfSubstancePerUnitVolume,
            Angle,
            AngleOfAttack,
            AngleOfOpticalRotation,
            AngularAcceleration,
            AngularCrossSection,
            AngularDistance,
            AngularFrequency,
            AngularImpulse,
            AngularMomentum,
            AngularReciprocalLatticeVector,
            AngularVelocity,
            AngularWavenumber,
            ApogeeRadius,
            ApparentPower,
            /// <summary>
            /// Area and the compound members after it, such as AreaPerTime and AreaRatio, are
            /// unrelated values with no link between them. The enum holds no dimension or unit
            /// data, so code that needs to relate them has to keep its own mapping.
            /// </summary>
            Area,
            AreaAngle,
            AreaPerTime,
            AreaRatio,
            AreaTemperature,
            AreaThermalExpansion,
            AreaTime,
            AreaTimeTemperature,
            AreicHeatFlowRate,
            Asset,
            AtmosphericPressure,
            AtomicAttenuationCoefficient,
            AtomicCharge,
            AtomicMass,
            AtomicNumber,
            AtomicUnitOfCharge,
            AtomScatteringFactor,
            AttenuationCoefficient,
            AuditoryThresholds,
            AuxillaryMagneticField,
            AverageEnergyLossPerElementaryChargeProduced,
            AverageHeadEndPressure,
            AverageLogarithmicEnergyDecrement,
            AverageSpecificImpulse,
            AverageVacuumThrust,
            BendingMomentOfForce,
            BetaDisintegrationEnergy,
            BevelGearPitchAngle,
            BindingFraction,
            BloodGlucoseLevel,
            BodyMassIndex,
            BraggAngle,
            Breadth,
            BucklingFactor,
            BulkModulus,
            BurgersVector,
            BurnRate,
            BurnTime,
            CanonicalPartitionFunction,
            Capacitance,
            Capacity,
            CarrierLifetime,
            CartesianArea,
            CartesianCoordinates,
            CartesianVolume,
            CatalyticActivity,
            /// <summary>
            /// CelsiusTemperature, Temperature and ThermodynamicTemperature are three different
            /// members. A switch or dictionary keyed on one of them does not cover the others.
            /// </summary>
            CelsiusTemperature,

            /// <summary>
            /// C# identifiers cannot contain hyphens, so each hyphen in the Description becomes an
            /// underscore in the identifier. The underscore before the axis letter is part of the
            /// text itself, so it appears in both forms. This member is 89, directly after
            /// CelsiusTemperature at 88.
            /// </summary>
            [Description("CENTER-OF-GRAVITY_X")]
            CENTER_OF_GRAVITY_X,

            /// <summary>
            /// The three axis variants are separate members numbered 89, 90 and 91. They are not
            /// one member with an axis parameter, so code that handles all three must list each
            /// one.
            /// </summary>
            [Description("CENTER-OF-GRAVITY_Y")]
            CENTER_OF_GRAVITY_Y,

            [Description("CENTER-OF-GRAVITY_Z")]
            CENTER_OF_GRAVITY_Z,

            /// <summary>
            /// Enum.Parse accepts "CENTER_OF_MASS" but throws ArgumentException for
            /// "CENTER-OF-MASS", because parsing matches identifiers and never the Description
            /// text. Turning display text back into a member needs a reverse lookup built from the
            /// attributes. CENTER_OF_MASS is 92.
            /// </summary>
            [Description("CENTER-OF-MASS")]
            CENTER_OF_MASS,

            /// <summary>
            /// Members with no Description, like this one, carry no DescriptionAttribute at all. A
            /// GetCustomAttribute lookup on their field returns null, so code that shows text must
            /// fall back to the identifier. CharacteristicAcousticImpedance is 93.
            /// </summary>
            CharacteristicAcousticImpedance,
            CharacteristicVelocity,
            ChargeNumber,
            ChemicalAffinity,
            ChemicalPotential,
            Circulation,
            ClosestApproachRadius,
            CoefficientOfHeatTransfer,
            Coercivity,
            CoherenceLength,
            ColdReceptorThreshold,
            CombinedNonEvaporativeHeatTransferCoefficient,
            CombustionChamberTemperature,
            ComplexPower,
            Compressibility,
            CompressibilityFactor,
            Concentration,
            Conductance,
            ConductionSpeed,
            ConductiveHeatTransfer,
            Conductivity,

            /// <summary>
            /// The Description text is written out by hand and nothing builds it from the
            /// identifier. Renaming either one leaves the other as it was, so the two must be
            /// edited together. This member is 114 and CONTROL_MASS below is 115.
            /// </summary>
            [Description("CONTRACT-END-ITEM-SPECIFICATION-MASS")]
            CONTRACT_END_ITEM_SPECIFICATION_MASS,

            [Description("CONTROL-MASS")]
            CONTROL_MASS,

            ConvectiveHeatTransfer,
            CouplingFactor,
            CrossSection,
            CrossSectionalArea,
            CubicElectricDipoleMomentPerSquareEnergy,
            CubicExpansionCoefficient,
            CurieTemperature,
            Currency,
            CurrentLinkage,
            Curvature,
            CurvatureFromRadius,
            CyclotronAngularFrequency,
            DataRate,

            /// <summary>
            /// Mixed-case names get the same treatment as upper-case ones: the identifier
            /// Debye_WallerFactor stands for the text Debye-WallerFactor. ToString gives the
            /// underscore form, so only the attribute yields the hyphenated spelling. It is 129,
            /// after DataRate at 128.
            /// </summary>
            [Description("Debye-WallerFactor")]
            Debye_WallerFactor,
            DebyeAngularFrequency,
            DebyeAngularWavenumber,
            DebyeTemperature,
            DecayConstant,
            DegreeOfDissociation,

            /// <summary>
            /// A case-insensitive Enum.Parse with "delta_v" and ignoreCase set to true matches this
            /// member, but no option makes "DELTA-V" match. DELTA_V is 135.
            /// </summary>
            [Description("DELTA-V")]
            DELTA_V,
            Density,
            DensityInCombustionChamber,
            DensityOfStates,
            DensityOfTheExhaustGases,
            Depth,
            DewPointTemperature,
            Diameter,
            DiastolicBloodPressure,
            DiffusionArea,
            DiffusionCoefficient,
            DiffusionCoefficientForFluenceRate,
            DiffusionLength,
            /// <summary>
            /// Dimensionless and DimensionlessRatio are distinct values even though both describe
            /// unitless data. Comparisons are by number, so neither one equals the other.
            /// </summary>
            Dimensionless,
            DimensionlessRatio,
            Displacement,
            DisplacementCurrent,
            DisplacementCurrentDensity,
            DisplacementVectorOfIon,
            Dissipance,
            Distance,
            DistanceTraveledDuringBurn,
            DonorDensity,
            DonorIonizationEnergy,
            DoseEquivalent,
            DoseEquivalentQualityFactor,
            DragCoefficient,
            DragForce,

            /// <summary>
            /// DRY_MASS is 163, between DragForce at 162 and DryVolume at 164. Any change above
            /// this point in the list shifts all three.
            /// </summary>
            [Description("DRY-MASS")]
            DRY_MASS,
            DryVolume,
            DynamicFriction,
            DynamicFrictionCoefficient,
            DynamicPressure,
            DynamicViscosity,
            EarthClosestApproachVehicleVelocity,
            EccentricityOfOrbit,
            EffectiveExhaustVelocity,
            EffectiveMass,
            EffectiveMultiplicationFactor,
            Efficiency,
            EinsteinTransitionProbability,
            ElectricalPowerToMassRatio,
            /// <summary>
            /// From ElectricCharge on, members are separated by blank lines. Blank lines, like the
            /// one-line attribute layout further down, have no effect on values or attributes.
            /// ElectricCharge is 177, counting on from DryVolume at 164.
            /// </summary>
            ElectricCharge,

            ElectricChargeDensity,

            ElectricChargeLinearDensity,

            ElectricChargeLineDensity,

            ElectricChargePerAmountOfSubstance,

            ElectricChargePerArea,

            ElectricChargePerMass,

            ElectricChargeSurfaceDensity,

            ElectricChargeVolumeDensity,

            ElectricConductivity,

            ElectricCurrent,

            ElectricCurrentDensity,

            ElectricCurrentPerAngle,

            ElectricCurrentPerUnitEnergy,

            ElectricCurrentPerUnitLength,

            ElectricCurrentPerUnitTemperature,

            ElectricCurrentPhasor,

            ElectricDipoleMoment,

            ElectricDisplacement,

            ElectricDisplacementField,

            /// <summary>
            /// ElectricField and ElectricFieldStrength, and ElectricDisplacement and
            /// ElectricDisplacementField above, are separate members with their own numbers.
            /// Grouping code has to treat related names as different quantities unless it maps them
            /// itself.
            /// </summary>
            ElectricField,

            ElectricFieldStrength,

            ElectricFlux,

            ElectricFluxDensity,

            ElectricPolarizability,

            ElectricPolarization,

            ElectricPotential,

            ElectricPotentialDifference,

            ElectricPower,

            ElectricPropulsionPropellantMass,

            ElectricQuadrupoleMoment,

            ElectricSusceptibility,

            ElectrolyticConductivity,

            ElectromagneticEnergyDensity,

            ElectromagneticPermeability,

            ElectromagneticPermeabilityRatio,

            ElectromagneticWavePhaseSpeed,

            ElectromotiveForce,

            ElectronAffinity,

            ElectronDensity,

            ElectronMeanFreePath,

            ElectronRadius,

            ElementaryCharge,

            EllipticalOrbitApogeeVelocity,

            EllipticalOrbitPerigeeVelocity,

            Emissivity,

            Energy,

            EnergyDensity,

            EnergyDensityOfStates,

            EnergyExpenditure,

            EnergyFluence,

            EnergyFluenceRate,

            EnergyImparted,

            EnergyInternal,

            /// <summary>
            /// EnergyKinetic here and KineticEnergy under K are two members with different numbers.
            /// The same holds for EnergyInternal and InternalEnergy, so a lookup keyed on one name
            /// of such a pair misses the other.
            /// </summary>
            EnergyKinetic,

            EnergyLevel,

            EnergyPerArea,

            EnergyPerAreaElectricCharge,

            EnergyPerElectricCharge,

            EnergyPerMassAmountOfSubstance,

            EnergyPerSquareMagneticFluxDensity,

            EnergyPerTemperature,

            Enthalpy,

            Entropy,

            EquilibriumConstant,

            EquilibriumConstantOnConcentrationBasis,

            EquilibriumConstantOnPressureBasis,

            EquilibriumPositionVectorOfIon,

            EquivalentAbsorptionArea,

            EvaporativeHeatTransfer,

            EvaporativeHeatTransferCoefficient,

            ExchangeIntegral,

            ExhaustGasesSpecificHeat,

            ExhaustGasMeanMolecularWeight,

            ExhaustStreamPower,

            ExitPlaneCrossSectionalArea,

            ExitPlanePressure,

            ExitPlaneTemperature,

            ExpansionRatio,

            Exposure,

            ExposureRate,

            ExtentOfReaction,

            FastFissionFactor,

            FermiAngularWavenumber,

            FermiEnergy,

            FermiTemperature,

            FinalOrCurrentVehicleMass,

            FirstMomentOfArea,

            FirstStageMassRatio,

            FissionCoreRadiusToHeightRatio,

            FissionFuelUtilizationFactor,

            FissionMultiplicationFactor,

            /// <summary>
            /// Every underscore in this identifier stands for a hyphen, so for this member the text
            /// can be rebuilt by replacing underscores. The next hyphenated member shows this does
            /// not hold in general.
            /// </summary>
            [Description("FLIGHT-PERFORMANCE-RESERVE-PROPELLANT-MASS")]
            FLIGHT_PERFORMANCE_RESERVE_PROPELLANT_MASS,

            FlightPathAngle,

            Flux,

            Force,

            ForceMagnitude,

            ForcePerArea,

            ForcePerAreaTime,

            ForcePerElectricCharge,

            ForcePerLength,

            /// <summary>
            /// Here the underscore has two roles. The first one is also in the Description text,
            /// while the last one stands for the hyphen in the range 1-3. Replacing every
            /// underscore with a hyphen would therefore give the wrong text, and only the attribute
            /// gives the right one.
            /// </summary>
            [Description("FractionallMass_Stages1-3")]
            FractionallMass_Stages1_3,

            /// <summary>
            /// The per-stage members carry no attribute, so their underscore is part of the text as
            /// given, unlike the range member just above.
            /// </summary>
            FractionalMass_Stage1,

            FractionalMass_Stage2,

            FractionalMass_Stage3,

            Frequency,

            Friction,

            FrictionCoefficient,

            [Description("FUEL-BIAS")]
            FUEL_BIAS,

            Fugacity,

            FundamentalLatticeVector,

            FundamentalReciprocalLatticeVector,

            Gain,

            GapEnergy,

            GeneralizedCoordinate,

            GeneralizedForce,

            GeneralizedMomentum,

            GeneralizedVelocity,

            GFactorOfNucleus,

            GibbsEnergy,

            GrandCanonicalPartitionFunction,

            GravitationalAttraction,

            /// <summary>
            /// Gravity_API has an underscore but no Description, so its whole text is the
            /// identifier, underscore included. An underscore alone therefore does not mark a name
            /// as hyphenated. Only the presence of the attribute does.
            /// </summary>
            Gravity_API,

            [Description("GROSS-LIFT-OFF-WEIGHT")]
            GROSS_LIFT_OFF_WEIGHT,

            GroupSpeedOfSound,

            GruneisenParameter,

            GustatoryThreshold,

            GyromagneticRatio,

            /// <summary>
            /// Attributes attach to a single field. Half_Life and Half_ValueThickness each need
            /// their own Description even though both start with the same hyphenated word.
            /// </summary>
            [Description("Half-Life")]
            Half_Life,

            [Description("Half-ValueThickness")]
            Half_ValueThickness,

            HallCoefficient,

            HamiltonFunction,

            HeadEndPressure,

            HeartRate,

            Heat,

            HeatCapacity,

            HeatCapacityRatio,

            HeatFlowRate,

            HeatFlowRatePerUnitArea,

            HeatFluxDensity,

            Height,

            HelmholtzEnergy,

            HoleDensity,

            HorizontalVelocity,

            HyperfineStructureQuantumNumber,

            IgnitionIntervalTime,

            Illuminance,

            Impedance,

            IncidenceProportion,

            Inductance,

            [Description("INERT-MASS")]
            INERT_MASS,

            InfiniteMultiplicationFactor,

            InformationEntropy,

            InformationFlowRate,

            InitialExpansionRatio,

            InitialNozzleThroatDiameter,

            InitialVehicleMass,

            InitialVelocity,

            InstantaneousPower,

            InternalConversionFactor,

            InternalEnergy,

            IntinsicCarrierDensity,

            InverseAmountOfSubstance,

            InverseEnergy,

            InverseLength,

            InverseLengthTemperature,

            InverseMagneticFlux,

            InversePermittivity,

            InversePressure,

            InverseSquareEnergy,

            InverseSquareMass,

            InverseSquareTime,

            InverseTemperature,

            InverseTime,

            InverseTimeTemperature,

            InverseVolume,

            IonCurrent,

            IonDensity,

            IonicCharge,

            IonicStrength,

            IonizationEnergy,

            IonTransportNumber,

            Irradiance,

            IsentropicCompressibility,

            IsentropicExponent,

            IsothermalCompressibility,

            Kerma,

            KermaRate,

            KinematicViscosity,

            KineticEnergy,

            LagrangeFunction,

            /// <summary>
            /// Renaming this identifier, for example by removing the underscore, keeps the
            /// Description text but changes what ToString returns and what Enum.Parse accepts. Any
            /// stored identifier strings would then stop parsing.
            /// </summary>
            [Description("Landau-GinzburgNumber")]
            Landau_GinzburgNumber,

            LandeGFactor,

            LarmorAngularFrequency,

            LatticePlaneSpacing,

            LatticeVector,

            LeakageFactor,

            Length,

            LengthByForce,

            LengthEnergy,

            LengthMass,

            LengthMolarEnergy,

            LengthPercentage,

            LengthPerUnitElectricCurrent,

            LengthTemperature,

            LengthTemperatureTime,

            Lethargy,

            LevelWidth,

            LiftCoefficient,

            LiftForce,

            LinearAbsorptionCoefficient,

            LinearAcceleration,

            LinearAttenuationCoefficient,

            LinearDensity,

            LinearElectricCurrent,

            LinearElectricCurrentDensity,

            LinearEnergyTransfer,

            LinearExpansionCoefficient,

            LinearIonization,

            LinearMomentum,

            LinearStrain,

            LinearThermalExpansion,

            LinearVelocity,

            LinkedFlux,

            LiquidVolume,

            LogarithmicFrequencyInterval,

            LondonPenetrationDepth,

            /// <summary>
            /// Long_RangeOrderParameter and Short_RangeOrderParameter further down are separate
            /// members, each with its own Description. Their numbers are not adjacent because the
            /// list is ordered by name.
            /// </summary>
            [Description("Long-RangeOrderParameter")]
            Long_RangeOrderParameter,

            LorenzCoefficient,

            LossAngle,

            LossFactor,

            LowerCriticalMagneticFluxDensity,

            Luminance,

            LuminousEfficacy,

            LuminousEmmitance,

            LuminousEnergy,

            LuminousExposure,

            LuminousFlux,

            LuminousFluxPerArea,

            LuminousIntensity,

            MachNumber,

            MacroscopicCrossSection,

            MacroscopicTotalCrossSection,

            MadelungConstant,

            MagneticAreaMoment,

            MagneticDipoleMoment,

            MagneticField,

            /// <summary>
            /// Like Gravity_API, this member has an underscore in its identifier and no attribute,
            /// so a description lookup returns null for it.
            /// </summary>
            MagneticFieldStrength_H,

            MagneticFlux,

            MagneticFluxDensity,

            MagneticFluxPerUnitLength,

            MagneticMoment,

            MagneticPolarization,

            MagneticQuantumNumber,

            MagneticReluctivity,

            MagneticSusceptability,

            MagneticTension,

            MagneticVectorPotential,

            Magnetization,

            MagnetizationField,

            MagnetomotiveForce,

            /// <summary>
            /// Mass is a plain member. The upper-case mass members after it are separate values and
            /// not qualifiers on Mass, so code that checks for Mass alone does not see them.
            /// </summary>
            Mass,

            /// <summary>
            /// The four upper-case mass members are declared together before
            /// MassAbsorptionCoefficient, so their numbers follow one another. Adding another
            /// member among them would shift MassAbsorptionCoefficient and everything after it by
            /// one.
            /// </summary>
            [Description("MASS-DELIVERED")]
            MASS_DELIVERED,

            [Description("MASS-GROWTH-ALLOWANCE")]
            MASS_GROWTH_ALLOWANCE,

            [Description("MASS-MARGIN")]
            MASS_MARGIN,

            [Description("MASS-PROPERTY-UNCERTAINTY")]
            MASS_PROPERTY_UNCERTAINTY,

            MassAbsorptionCoefficient,

            MassAmountOfSubstance,

            MassAmountOfSubstanceTemperature,

            MassAttenuationCoefficient,

            MassConcentration,

            MassConcentrationOfWater,

            MassConcentrationOfWaterVapour,

            MassDefect,

            MassDensity,

            MassEnergyTransferCoefficient,

            MassExcess,

            MassFlowRate,

            MassFraction,

            MassFractionOfDryMatter,

            MassFractionOfWater,

            MassicActivity,

            MassieuFunction,

            MassNumber,

            MassOfElectricalPowerSupply,

            MassOfSolidBooster,

            MassOfTheEarth,

            MassPerArea,

            MassPerAreaTime,

            MassPerElectricCharge,

            MassPerLength,

            MassPerTime,

            MassRatio,

            MassRatioOfWaterToDryMatter,

            MassRatioOfWaterVapourToDryGas,

            MassTemperature,

            /// <summary>
            /// The members from here down to Momentum are written without blank lines between them.
            /// This is layout only and does not change numbering, which still goes up by one per
            /// member.
            /// </summary>
            MaxExpectedOperatingThrust,
            [Description("MaximumBeta-ParticleEnergy")]
            MaximumBeta_ParticleEnergy,
            MaximumExpectedOperatingPressure,
            MaximumOperatingPressure,
            MaxOperatingThrust,
            MaxSeaLevelThrust,
            MeanEnergyImparted,
            MeanFreePath,
            MeanLifetime,
            MeanLinearRange,
            MeanMassRange,
            MechanicalEnergy,
            MechanicalImpedance,
            MechanicalMobility,
            MechanicalSurfaceImpedance,
            MicrobialFormation,
            MicroCanonicalPartitionFunction,
            MigrationArea,
            MigrationLength,
            Mobility,
            MobilityRatio,
            ModulusOfAdmittance,
            ModulusOfElasticity,
            ModulusOfImpedance,
            MolalityOfSolute,
            MolarAbsorptionCoefficient,
            MolarAngularMomentum,
            MolarAttenuationCoefficient,
            MolarConductivity,
            MolarEnergy,
            MolarEntropy,
            MolarFlowRate,
            MolarHeatCapacity,
            MolarMass,
            MolarOpticalRotatoryPower,
            MolarVolume,
            MolecularConcentration,
            MolecularMass,
            MolecularViscosity,
            MoleFraction,
            /// <summary>
            /// An attribute written on the same line as its member applies exactly as one written
            /// on the line above. The Y and Z members get consecutive numbers like any other pair.
            /// </summary>
            [Description("MOMENT-OF-INERTIA_Y")] MOMENT_OF_INERTIA_Y,
            [Description("MOMENT-OF-INERTIA_Z")] MOMENT_OF_INERTIA_Z,

            MomentOfForce,
            MomentOfInertia,
            Momentum,

            MorbidityRate,

            MortalityRate,

            MultiplicationFactor,

            MutualInductance,

            NapierianAbsorbance,

            NeelTemperature,

            NeutronDiffusionCoefficient,

            NeutronDiffusionLength,

            NeutronNumber,

            NeutronYieldPerAbsorption,

            NeutronYieldPerFission,

            [Description("NOMINAL-ASCENT-PROPELLANT-MASS")]
            NOMINAL_ASCENT_PROPELLANT_MASS,

            /// <summary>
            /// The hyphen in the middle of a mixed-case word follows the same rule as the
            /// upper-case names: underscore in the identifier, hyphen in the Description.
            /// </summary>
            [Description("Non-LeakageProbability")]
            Non_LeakageProbability,

            NonActivePower,

            NormalStress,

            NozzleThroatCrossSectionalArea,

            NozzleThroatDiameter,

            NozzleThroatPressure,

            NozzleWallsThrustReaction,

            NuclearQuadrupoleMoment,

            NuclearRadius,

            NuclearSpinQuantumNumber,

            NucleonNumber,

            NumberDensity,

            NumberOfParticles,

            OlfactoryThreshold,

            OrbitalAngularMomentumPerUnitMass,

            OrbitalAngularMomentumQuantumNumber,

            OrbitalRadialDistance,

            OrderOfReflection,

            OsmoticCoefficient,

            OsmoticPressure,

            OverRangeDistance,

            PackingFraction,

            PartialPressure,

            ParticleCurrent,

            ParticleFluence,

            ParticleFluenceRate,

            ParticleNumberDensity,

            ParticlePositionVector,

            ParticleSourceDensity,

            PathLength,

            PayloadMass,

            PayloadRatio,

            PeltierCoefficient,

            Period,

            Permeability,

            PermeabilityRatio,

            Permeance,

            Permittivity,

            PhaseCoefficient,

            PhaseDifference,

            PhaseSpeedOfSound,

            PhononMeanFreePath,

            PhotonIntensity,

            PhotonRadiance,

            PhotoThresholdOfAwarenessFunction,

            PlanckFunction,

            PlaneAngle,

            PoissonRatio,

            Polarizability,

            PolarizationField,

            PolarMomentOfInertia,

            PositionVector,

            PotentialEnergy,

            Power,

            PowerArea,

            PowerAreaPerSolidAngle,

            PowerFactor,

            PowerPerArea,

            PowerPerAreaAngle,

            PowerPerAreaQuarticTemperature,

            PowerPerElectricCharge,

            PoyntingVector,

            [Description("PREDICTED-MASS")]
            PREDICTED_MASS,

            Pressure,

            PressureBurningRateConstant,

            PressureBurningRateIndex,

            PressureCoefficient,

            PressurePercentage,

            PressureRatio,

            PrincipalQuantumNumber,

            /// <summary>
            /// The plain PRODUCT_OF_INERTIA member comes first and the X, Y and Z variants follow.
            /// These are four distinct values, each with its own Description.
            /// </summary>
            [Description("PRODUCT-OF-INERTIA")]
            PRODUCT_OF_INERTIA,

            [Description("PRODUCT-OF-INERTIA_X")]
            PRODUCT_OF_INERTIA_X,

            [Description("PRODUCT-OF-INERTIA_Y")]
            PRODUCT_OF_INERTIA_Y,

            [Description("PRODUCT-OF-INERTIA_Z")]
            PRODUCT_OF_INERTIA_Z,

            PropagationCoefficient,

            PropellantBurnRate,

            PropellantMass,

            PropellantMeanBulkTemperature,

            PropellantTemperature,

            QualityFactor,

            QuantumNumber,

            QuarticElectricDipoleMomentPerCubicEnergy,

            RadialDistance,

            Radiance,

            RadianceFactor,

            RadiantEmmitance,

            RadiantEnergy,

            RadiantEnergyDensity,

            RadiantExposure,

            RadiantFluence,

            RadiantFluenceRate,

            RadiantFlux,

            RadiantIntensity,

            RadiativeHeatTransfer,

            Radiosity,

            Radius,

            RadiusOfCurvature,

            RatioOfSpecificHeatCapacities,

            Reactance,

            ReactionEnergy,

            ReactivePower,

            Reactivity,

            ReactorTimeConstant,

            RecombinationCoefficient,

            Refectance,

            Reflectance,

            ReflectanceFactor,

            RefractiveIndex,

            RelativeAtomicMass,

            RelativeHumidity,

            RelativeMassConcentrationOfVapour,

            RelativeMassDefect,

            RelativeMassDensity,

            RelativeMassExcess,

            RelativeMassRatioOfVapour,

            RelativeMolecularMass,

            RelativePartialPressure,

            RelativePermittivity,

            RelativePressureCoefficient,

            RelaxationTIme,

            Reluctance,

            [Description("RESERVE-MASS")]
            RESERVE_MASS,

            ResidualResistivity,

            Resistance,

            ResistancePercentage,

            Resistivity,

            ResonanceEnergy,

            ResonanceEscapeProbability,

            ResonanceEscapeProbabilityForFission,

            RespiratoryRate,

            RestEnergy,

            RestMass,

            ReverberationTime,

            ReynoldsNumber,

            /// <summary>
            /// The Description keeps the mixed case RF-Power. A case-insensitive parse of
            /// "rf_power" matches the identifier, while "RF-Power" itself matches nothing through
            /// Enum.Parse.
            /// </summary>
            [Description("RF-Power")]
            RF_Power,

            RichardsonConstant,

            RocketAtmosphericTransverseForce,

            ScalarMagneticPotential,

            SecondAxialMomentOfArea,

            SecondMomentOfArea,

            SecondPolarMomentOfArea,

            SecondStageMassRatio,

            SectionModulus,

            SeebeckCoefficient,

            SerumOrPlasmaLevel,

            ShearModulus,

            ShearStrain,

            ShearStress,

            [Description("Short-RangeOrderParameter")]
            Short_RangeOrderParameter,

            SignalDetectionThreshold,

            SignalStrength,

            SingleStageLauncherMassRatio,

            /// <summary>
            /// The three Slowing-Down members share a hyphenated prefix, but each needs its own
            /// attribute because attributes belong to single fields and are not inherited by
            /// neighbouring members.
            /// </summary>
            [Description("Slowing-DownArea")]
            Slowing_DownArea,

            [Description("Slowing-DownDensity")]
            Slowing_DownDensity,

            [Description("Slowing-DownLength")]
            Slowing_DownLength,

            SolidAngle,

            SolidStateDiffusionLength,

            SoundEnergyDensity,

            SoundExposure,

            SoundExposureLevel,

            SoundIntensity,

            SoundParticleAcceleration,

            SoundParticleDisplacement,

            SoundParticleVelocity,

            SoundPower,

            SoundPowerLevel,

            SoundPressure,

            SoundPressureLevel,

            SoundReductionIndex,

            SoundVolumeVelocity,

            SourceVoltage,

            SourceVoltageBetweenSubstances,

            SpatialSummationFunction,

            SpecificAcousticImpedance,

            SpecificActivity,

            SpecificEnergy,

            SpecificEnergyImparted,

            SpecificEnthalpy,

            SpecificEntropy,

            SpecificGibbsEnergy,

            SpecificHeatCapacity,

            SpecificHeatCapacityAtConstantPressure,

            SpecificHeatCapacityAtConstantVolume,

            SpecificHeatCapacityAtSaturation,

            SpecificHeatPressure,

            SpecificHeatsRatio,

            SpecificHeatVolume,

            SpecificHelmholtzEnergy,

            SpecificImpulse,

            SpecificImpulseByMass,

            SpecificImpulseByWeight,

            SpecificInternalEnergy,

            SpecificOpticalRotatoryPower,

            SpecificThrust,

            SpecificVolume,

            SpectralAngularCrossSection,

            SpectralCrossSection,

            SpectralLuminousEfficiency,

            SpectralRadiantEnergyDensity,

            Speed,

            SpeedOfLight,

            SpeedOfSound,

            SphericalIlluminance,

            Spin,

            SpinQuantumNumber,

            SquareEnergy,

            StagePropellantMass,

            StageStructuralMass,

            StandardAbsoluteActivity,

            StandardChemicalPotential,

            StandardGravitationalParameter,

            StaticFriction,

            StaticFrictionCoefficient,

            StaticPressure,

            StatisticalWeight,

            StochasticProcess,

            StoichiometricNumber,

            Strain,

            StrainEnergyDensity,

            Stress,

            StructuralEfficiency,

            StructureFactor,

            SuperconductionTransitionTemperature,

            SuperconductorEnergyGap,

            SurfaceActivityDensity,

            SurfaceCoefficientOfHeatTransfer,

            SurfaceDensity,

            SurfaceTension,

            Susceptance,

            SystolicBloodPressure,

            [Description("TARGET-BOGIE-MASS")]
            TARGET_BOGIE_MASS,

            /// <summary>
            /// Temperature comes well after CelsiusTemperature in numbering. Code that orders or
            /// buckets quantities by their number groups them by position in the list, not by
            /// meaning.
            /// </summary>
            Temperature,

            TemperatureAmountOfSubstance,

            TemperaturePerMagneticFluxDensity,

            TemperaturePerTime,

            TemperatureRatio,

            TemporalSummationFunction,

            Tension,

            ThermalConductance,

            ThermalConductivity,

            ThermalDiffusionFactor,

            ThermalDiffusionRatio,

            ThermalDiffusionRatioCoefficient,

            ThermalDiffusivity,

            ThermalEfficiency,

            ThermalEnergy,

            ThermalEnergyLength,

            ThermalInsulance,

            ThermalResistance,

            ThermalResistivity,

            ThermalUtilizationFactor,

            ThermalUtilizationFactorForFission,

            ThermodynamicCriticalMagneticFluxDensity,

            ThermodynamicEnergy,

            ThermodynamicEntropy,

            ThermodynamicTemperature,

            Thickness,

            ThomsonCoefficient,

            Thrust,

            ThrustCoefficient,

            ThrusterPowerToThrustEfficiency,

            ThrustToMassRatio,

            ThrustToWeightRatio,

            Time,

            TimeAveragedSoundIntensity,

            TimePercentage,

            TimeSquared,

            TimeTemperature,

            Torque,

            TotalAngularMomentum,

            TotalAngularMomentumQuantumNumber,

            TotalAtomicStoppingPower,

            TotalCrossSection,

            TotalCurrent,

            TotalCurrentDensity,

            TotalIonization,

            TotalLinearStoppingPower,

            TotalMassStoppingPower,

            TotalPressure,

            TouchThresholds,

            Transmittance,

            TransmittanceDensity,

            TrueExhaustVelocity,

            Turbidity,

            Turns,

            UniversalGasConstant,

            UpperCriticalMagneticFluxDensity,

            VacuumThrust,

            VehicleVelocity,

            Velocity,

            VerticalVelocity,

            VideoFrameRate,

            Viscosity,

            VisibleRadiantEnergy,

            VisionThreshods,

            Voltage,

            VoltagePercentage,

            VoltagePhasor,

            /// <summary>
            /// Volume, VolumeFlowRate and VolumePerUnitTime are unrelated values. Equality on this
            /// enum compares integers, so near-synonyms never match each other.
            /// </summary>
            Volume,

            VolumeFlowRate,

            VolumeFraction,

            VolumePerUnitTime,

            VolumeStrain,

            VolumeThermalExpansion,

            VolumetricFlux,

            VolumetricHeatCapacity,

            VolumicElectromagneticEnergy,

            Vorticity,

            WarmReceptorThreshold,

            WaterHorsepower,

            Wavelength,

            Wavenumber,

            WebTime,

            WebTimeAveragePressure,

            WebTimeAverageThrust,

            Weight,

            Width,

            Work,

            /// <summary>
            /// WorkFunction is the last member and has the highest number. Members added after it
            /// get the next numbers and leave all existing values unchanged. It has no trailing
            /// comma, so appending a member needs a comma after WorkFunction first.
            /// </summary>
            WorkFunction
        }
    }
}
