/// <summary>
/// Whether a broadcast requires a listener; DONT_REQUIRE_LISTENER is the zero default.
/// </summary>
public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER,
}
