/// <summary>
/// iPhone models from iPhone_8 to iPhone_XS_Max_China, plus iPhoneUnknown.
/// </summary>
public enum iPhoneModel
{
    iPhone_8,
    iPhone_8_Plus,
    iPhone_X,
    iPhone_XS,
    iPhone_XS_Max,
    iPhone_XS_Max_China,
    iPhone_XR,
    iPhoneUnknown
}
