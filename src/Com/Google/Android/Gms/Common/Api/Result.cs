/*
 * Declares an interface whose single member, getStatus, returns a Status.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api {

    public interface Result {

        Status getStatus();
    }
}
