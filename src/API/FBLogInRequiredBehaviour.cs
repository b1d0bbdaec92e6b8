using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace Assets.Script.API
{
    /// <summary>
    /// Signs in through FB on Start, initialising FB first. Once signed in it calls OnLogIn and
    /// then OnLogInAPI; a cancelled or failed sign-in calls OnBackToMenu.
    /// </summary>
    public abstract class FBLogInRequiredBehaviour : MonoBehaviour
    {
        protected abstract void OnLogIn();

        protected abstract void OnLogInAPI();

        public abstract void OnBackToMenu();

        void Start()
        {
            if (FB.IsInitialized)
                logIn();
            else
                FB.Init(logIn);
        }

        void logIn()
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile" }, result =>
            {
                if (result.Cancelled || result.Error != null)
                {
                    OnBackToMenu();
                    return;
                }
                OnLogIn();
                OnLogInAPI();
            });
        }
    }
}
