/*
 * Tracks additively loaded scenes by the name of their root object: UI scenes in a list with the
 * newest last, a single level scene, and each pending load in a dictionary keyed by scene name.
 * Update has to be called every frame; it raises SceneLoadedEvent once for each finished load and
 * then drops that load. Unloading destroys the GameObject found by the scene's name, so each
 * scene's root object must carry the scene's name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Core
{
    public delegate void SceneLoadedEventHandler(string sceneName);

    /// <summary>
    /// Loads the UI scenes and the level scene beside the boot scene, and tells when one has loaded.
    /// </summary>
    public class SceneManager
    {
        static SceneManager _instance;

        public static SceneManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SceneManager();
                }
                return _instance;
            }
        }

        public event SceneLoadedEventHandler SceneLoadedEvent;

        private Dictionary<string, AsyncOperation> _loading = new Dictionary<string, AsyncOperation>();
        private List<string> _uiScenes = new List<string>();
        private string _levelScene = string.Empty;

        /// <summary>The root object of the UI scene loaded last (it holds the GUIRoot).</summary>
        public GameObject guiRoot
        {
            get
            {
                // GameObject.Find only returns active objects, so this is null until the newest UI
                // scene's root exists and is active.
                return _uiScenes.Count > 0 ? GameObject.Find(_uiScenes[_uiScenes.Count - 1]) : null;
            }
        }

        public string CurrentLevelScene()
        {
            return _levelScene;
        }

        public void LoadUIScene(string name)
        {
            _uiScenes.Add(name);
            // Loading a name twice replaces its pending operation in the dictionary but adds the
            // name to _uiScenes a second time.
            _loading[name] = Application.LoadLevelAdditiveAsync(name);
        }

        public void LoadLevelScene(string name, bool showLoading)
        {
            // Only one level scene is tracked, so the previous one's root is destroyed before the
            // new name takes its place.
            if (_levelScene != string.Empty)
            {
                Destroy(_levelScene);
            }
            _levelScene = name;
            _loading[name] = Application.LoadLevelAdditiveAsync(name);
        }

        public void DestroyUIScene(string name)
        {
            // List.Remove drops only the first entry with this name.
            _uiScenes.Remove(name);
            _loading.Remove(name);
            Destroy(name);
        }

        static void Destroy(string name)
        {
            GameObject root = GameObject.Find(name);
            if (root != null)
            {
                Object.Destroy(root);
            }
        }

        public void DeleteAllInterchangeObject()
        {
            // Iterates a copy because DestroyUIScene removes each name from _uiScenes.
            foreach (string name in _uiScenes.ToArray())
            {
                DestroyUIScene(name);
            }
            if (_levelScene != string.Empty)
            {
                Destroy(_levelScene);
                _levelScene = string.Empty;
            }
        }

        public void Update()
        {
            // Iterates a copy of the pairs because finished loads are removed from _loading inside
            // the loop, and changing a Dictionary while enumerating it throws.
            foreach (KeyValuePair<string, AsyncOperation> op in new List<KeyValuePair<string, AsyncOperation>>(_loading))
            {
                if (op.Value.isDone)
                {
                    _loading.Remove(op.Key);
                    Debug.Log("Scene loaded: " + op.Key);
                    if (SceneLoadedEvent != null)
                    {
                        SceneLoadedEvent(op.Key);
                    }
                }
            }
        }
    }
}
