using System;

namespace GooglePlayGames {
    // create a signature type to the IAchievement.ReportProgress method so that it can be passed
    // around as a delegate.
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
