/// <summary>
/// Legacy values that the converters map to: registration codes step by ten, the others count up
/// from zero, and zero means not set except in priority, where zero is System.
/// </summary>
enum EtecRegistrationStatus
{
    ERS_NOT_REGISTERED = 0,
    ERS_NOT_UPLOADED = 10,
    ERS_REGISTERED_TO_OWN = 20,
    ERS_REGISTERED_TO_OTHER = 30,
    ERS_WITHDRAWN = 40,
};

enum EtecCompletionStatus
{
    ECS_NOT_SET = 0,
    ECS_VALID,
    ECS_INCOMPLETE,
    ECS_UNDEFINED,
    ECS_INCONSISTENT,
    ECS_DISABLED,
};

enum EtecParameterAccessRight
{
    EPD_NOT_SET = 0,
    EPD_READ_ONLY,
    EPD_READ_WRITE,
};

enum EtecTransmissionPriority
{
    ETXP_SYSTEM = 0,
    ETXP_HIGH,
    ETXP_NORMAL,
    ETXP_LOW,
};
