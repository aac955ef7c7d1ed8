using AnyThinkAds.Api;
namespace AnyThinkAds.Api
{
    /// <summary>
    /// The interface used to obtain the user GDPR location information.
    /// </summary>
    public interface ATGetUserLocationListener
    {
        /// <summary>
        /// The location arrives as a bare int, not an enum; this interface gives no names for its
        /// values.
        /// </summary>
        void didGetUserLocation(int location);
    }

    /// <summary>
    /// The interface used to obtaine the sdk init callback.
    /// </summary>
    public interface ATSDKInitListener
    {
        /// <summary>
        ///  This method is called when the sdk initialization completed.
        /// </summary>
        void initSuccess();

        /// <summary>
        /// This method is called when the sdk initialization failed.
        /// </summary>
        /// <param name="message"> The error information about sdk.</param>
        void initFail(string message);
    }
}
