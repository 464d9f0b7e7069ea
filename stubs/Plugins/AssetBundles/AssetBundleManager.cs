// Plugin stand-in: the asset-bundle manager. Levels load through the engine stand-in's SceneManager;
// an asset is read from the source directory (<dir>/<bundle>/<asset path>), and is null where the
// directory does not have it.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }

        public abstract bool IsDone();
    }

    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        private readonly AsyncOperation request;

        public AssetBundleLoadLevelOperation(AsyncOperation request)
        {
            this.request = request;
        }

        public override bool IsDone()
        {
            return request.isDone;
        }
    }

    public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        private readonly UnityEngine.Object asset;

        public AssetBundleLoadAssetOperation(UnityEngine.Object asset)
        {
            this.asset = asset;
        }

        public T GetAsset<T>() where T : UnityEngine.Object
        {
            return asset as T;
        }

        /// <summary>
        /// This is done at once because the asset was read before the operation was made; the
        /// plugin's operation is done only when its bundle request finishes.
        /// </summary>
        public override bool IsDone()
        {
            return true;
        }
    }

    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperation
    {
        /// <summary>
        /// The manifest operation holds no manifest, so GetAsset gives null here, unlike the
        /// plugin, which gives the loaded AssetBundleManifest.
        /// </summary>
        public AssetBundleLoadManifestOperation() : base(null)
        {
        }
    }

    public static class AssetBundleManager
    {
        private static string sourceDirectory = "";

        public static void SetSourceAssetBundleDirectory(string relativePath)
        {
            sourceDirectory = Application.streamingAssetsPath + relativePath;
        }

        public static AssetBundleLoadManifestOperation Initialize(string manifestAssetBundleName)
        {
            Debug.Log("AssetBundleManager: manifest " + manifestAssetBundleName + " from " + sourceDirectory);
            return new AssetBundleLoadManifestOperation();
        }

        public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            Debug.Log("AssetBundleManager: level " + levelName + " from bundle " + assetBundleName);
            return new AssetBundleLoadLevelOperation(SceneManager.LoadSceneAsync(levelName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single));
        }

        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            string file = Path.Combine(sourceDirectory, assetBundleName, assetName);
            UnityEngine.Object asset = File.Exists(file) ? EngineLoop.LoadAssetFile(file, type) : null;
            return new AssetBundleLoadAssetOperation(asset);
        }
    }
}
