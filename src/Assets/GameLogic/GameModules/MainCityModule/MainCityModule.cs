using System;
using Assets.Core;
using UnityEngine;

namespace Assets.GameLogic.GameModules.MainCityModule
{
    /// <summary>The main city while the master is in it: makes its manager and asks for the city's statues.</summary>
    public class MainCityModule : IDisposable
    {
        private GameObject _city;

        /// <summary>The other players shown in the city.</summary>
        public CityPlayerManager PlayerMgr = new CityPlayerManager();

        private MainCityModule()
        {
            _city = new GameObject("MainCityManager");
            _city.AddComponent<MainCityManager>();
            Module<StatueModule.StatueModule>.Instance.RequestStatue();
        }

        public void Update()
        {
        }

        public void Dispose()
        {
            UnityEngine.Object.Destroy(_city);
        }
    }
}
