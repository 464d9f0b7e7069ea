/*
 * Progress reports carry an id and a double value, and answer through an Action<bool>.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
