/*
 * Requests account data for the signed-in player. The Set and Add methods choose what FetchTokens
 * will request, so they go before it; GetAnotherServerAuthCode and FetchTokens report through
 * callbacks, while the getters return strings directly.
 */
using System;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();

        // Used to fetch the authtoken for backend server
        string GetAuthCode();

        // Returns the ID token for the authenticated player.
        string GetIdToken();

        // Fetch serverauthcode of the specified server clientid(DIFFERENT kind.)
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);

        void Signout();

        // Called if the delegate should request an auth code.
        void SetRequestAuthCode(bool flag, bool forceRefresh);

        // Called if the delegate should request an email
        void SetRequestEmail(bool flag);

        // Called if the delegate should request an id
        void SetRequestIdToken(bool flag);

        // Sets the server client id to use when requesting an auth code.
        void SetWebClientId(string webClientId);

        // Set the account name.
        void SetAccountName(string accountName);

        /// <summary>
        /// Takes the scopes as an array, so several can be added in one call.
        /// </summary>
        void AddOauthScopes(string[] scopes);

        // This will hide the popups.
        void SetHidePopups(bool flag);

        /// <summary>
        /// Unlike the setters, NeedsToRun takes no settings and only reports a bool.
        /// </summary>
        bool NeedsToRun();

        // Fetches a server auth code given the parameters set on this TokenClient.
        void FetchTokens(Action<int> callback);
    }
}
