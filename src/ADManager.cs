/*
 * Fetches a tab-separated advert list from the ad server, keeps a local AD_Images folder in step
 * with it, and puts the images onto renderers in the scene. Awake starts Download, which fills
 * advertList and passes to VerifyDirectory. VerifyDirectory deletes local files that are not
 * wanted and queues StartADDownload for the images that are missing. AttachTarget later finds an
 * object's ad renderer and type, picks a random entry of that type and loads its local file
 * through LoadADImage, with a bundled texture from ExtraADTexture as the fallback. Textures
 * created or assigned here are tracked in texInstList and released on destroy.
 */
using RALNEZO.Content.Flyweight;
using Dev;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Utility = DC.Utility;

namespace RALNEZO
{
    public class ADManager : MonoSingletonUndyingPassive<ADManager>
    {
        /// <summary>
        /// One parsed line of the advert list: an image path relative to both the server root and
        /// the local root, the ad type used as the grouping key, and an optional third column.
        /// </summary>
        public struct ADINFO
        {
            public string textureName;
            public string type;
            public string url;
        }

        /// <summary>
        /// Entries grouped by type, for example every line whose second column is Panel; refilled
        /// on each successful Download.
        /// </summary>
        private Dictionary<string, List<ADINFO>> advertList = new Dictionary<string, List<ADINFO>>();
        /// <summary>
        /// Textures handed out by this manager, released together by DestroyAllTexture.
        /// </summary>
        private List<Texture2D> texInstList = new List<Texture2D>(32);

        private void Awake()
        {
            StartCoroutine(Download());
        }

        private void OnDestroy()
        {
            DestroyAllTexture();
        }

        private IEnumerator Download()
        {
            // The server addresses cannot be used until BinaryProperty reports ready, so this
            // polls once per frame.
            while (false == BinaryProperty.isReady)
            {
                yield return null;
            }

            string adUrl = BinaryProperty.adDownloadServer;

            // Any server other than Release uses the development ad address; DownloadAndMakeToPNG
            // makes the same choice.
            if (BinaryProperty.currentServer != BinaryProperty.ServerType.Release)
            {
                adUrl = BinaryProperty.devAdDownloadServer;
            }

            using (WWW www = new WWW(adUrl + "ADList.txt"))
            {
                while (false == www.isDone)
                {
                    yield return null;
                }

                // A failed request leaves the previous advertList untouched, because the clearing
                // below comes after this check.
                if (null != www.error)
                {
                    Dev.Log.Error("Fail Download ADList...\n[error] : " + www.error);
                    yield break;
                }

                if (0 != advertList.Count)
                {
                    var enumer = advertList.GetEnumerator();

                    while (enumer.MoveNext())
                    {
                        enumer.Current.Value.Clear();
                    }
                    advertList.Clear();
                }

                // An empty file leaves advertList empty and skips VerifyDirectory, so no local
                // files are pruned.
                if (string.Empty == www.text)
                {
                    yield break;
                }

                // Splitting on newline and then trimming carriage returns lets both LF and CRLF
                // files parse the same way.
                string[] tokens = www.text.Split('\n');
                char[] line = { '\r' };
                char[] separator = { '\t' };
                for (int i = 0; i < tokens.Length; ++i)
                {
                    string t = tokens[i];
                    string t1 = t.Trim(line);

                    if (t1.StartsWith("//"))
                    {
                        continue;
                    }

                    if (0 == t1.Length)
                    {
                        continue;
                    }

                    // Example: the line Banner/A.png, a tab, Panel splits into two fields, giving
                    // textureName Banner/A.png, type Panel and an empty url; the third column is
                    // kept only when the line has exactly three fields.
                    string[] split = t1.Split(separator);
                    string url = 3 == split.Length ? split[2] : string.Empty;

                    // A line with a single field has no type and is skipped.
                    if (2 > split.Length)
                    {
                        continue;
                    }

                    Dev.Log.Warning("ADFile Read : " + split[0] + ", " + split[1] + ", " + url);

                    ADINFO info = new ADINFO();
                    info.textureName = split[0];
                    info.type = split[1];
                    info.url = url;

                    List<ADINFO> infoList = null;

                    // The first line of a new type creates its list; later lines of that type are
                    // appended in file order.
                    if (false == advertList.TryGetValue(info.type, out infoList))
                    {
                        infoList = new List<ADINFO>();
                        advertList.Add(split[1], infoList);
                    }

                    infoList.Add(info);               
                }

                VerifyDirectory();
            }
        }

        /// <summary>
        /// Matches the local AD_Images folder to advertList. It maps each file name to its relative
        /// folder, deletes every local file not wanted in exactly that folder, removes folders left
        /// empty, and downloads whatever remains in the map.
        /// </summary>
        private void VerifyDirectory()
        {
            if (0 == advertList.Count)
            {
                return;
            }

            string localPath = Application.persistentDataPath + "/AD_Images/";
            Dictionary<string, string> downloadList = new Dictionary<string, string>();
            char[] seq = { '/' };
            var enumer = advertList.GetEnumerator();

            while (enumer.MoveNext())
            {

                for (int i = 0; i < enumer.Current.Value.Count; ++i)
                {
                    ADINFO info = enumer.Current.Value[i];
                    string[] names = info.textureName.Split(seq);

                    // Example: textureName Banner/Sub/A.png gives imageName A.png and path
                    // Banner/Sub/; a name with no slash gives an empty path, meaning the root of
                    // AD_Images.
                    string imageName = names[names.Length - 1];
                    string path = info.textureName.Replace(imageName, string.Empty);

                    // The key is the file name alone, so entries that share a file name in
                    // different folders keep only the first folder seen.
                    if (false == downloadList.ContainsKey(imageName))
                    {
                        downloadList.Add(imageName, path);
                    }
                }
            }

            DirectoryInfo di = new DirectoryInfo(localPath);

            if (true == di.Exists)
            {
                IEnumerator enumInfo = di.GetFiles("*.*", SearchOption.AllDirectories).GetEnumerator();
                string path = null;

                while (enumInfo.MoveNext())
                {
                    FileInfo fileInfo = enumInfo.Current as FileInfo;

                    if (true == downloadList.TryGetValue(fileInfo.Name, out path))
                    {
                        path = localPath + path;
                        // DirectoryName uses platform separators and has no trailing slash. It is
                        // converted to forward slashes with a trailing slash so it can be compared
                        // exactly with localPath plus the wanted folder.
                        string infoPath = fileInfo.DirectoryName.Replace('\\', '/');
                        infoPath = infoPath.Insert(infoPath.Length, "/");
                        if (0 == path.CompareTo(infoPath))
                        {
                            // Removing the name marks the file as already in place, so it is not
                            // downloaded again.
                            downloadList.Remove(fileInfo.Name);
                            continue;
                        }
                    }

                    // Every other file under the folder is deleted, including files that have
                    // nothing to do with ads.
                    fileInfo.Delete();
                }

                // This runs after the deletions so that folders emptied by them are removed as
                // well.
                DeleteEmptyFolders(di);
            }
            else
            {
                di.Create();
            }

            if (0 == downloadList.Count)
            {
                return;
            }

            // 폴더에서 불필요한 이미지파일 다 지웠으면.... 다운 시작.
            StartCoroutine(StartADDownload(downloadList, localPath));
        }

        /// <summary>
        /// Depth-first: each child is cleaned before its parent is tested, so a chain of nested
        /// empty folders goes in one pass; the folder passed in is never deleted itself.
        /// </summary>
        private void DeleteEmptyFolders(DirectoryInfo info)
        {
            IEnumerator enumDir = info.GetDirectories().GetEnumerator();

            while (enumDir.MoveNext())
            {
                var dirInfo = enumDir.Current as DirectoryInfo;
                DeleteEmptyFolders(dirInfo);

                if (0 == dirInfo.GetFiles().Length && 0 == dirInfo.GetDirectories().Length)
                {
                    dirInfo.Delete(false);
                }
            }
        }

        /// <summary>
        /// Each download finishes before the next starts, so images are fetched one at a time in
        /// dictionary order.
        /// </summary>
        private IEnumerator StartADDownload(Dictionary<string, string> downloadList, string localPath)
        {
            var enuerator = downloadList.GetEnumerator();

            while (enuerator.MoveNext())
            {
                yield return StartCoroutine(DownloadAndMakeToPNG(enuerator.Current.Key, enuerator.Current.Value, localPath));
            }

            downloadList.Clear();
            downloadList = null;
        }

        /// <summary>
        /// Requests server root plus folder plus file name, creates the local subfolder if needed,
        /// then re-encodes the decoded texture as PNG and writes it over any existing file with
        /// that name, whatever extension the name has.
        /// </summary>
        private IEnumerator DownloadAndMakeToPNG(string iamgeName, string path, string localPath)
        {
            string adUrl = BinaryProperty.adDownloadServer;

            if (BinaryProperty.currentServer != BinaryProperty.ServerType.Release)
            {
                adUrl = BinaryProperty.devAdDownloadServer;
            }

            string middlePath = path + iamgeName;

            using (WWW www = new WWW(adUrl + middlePath))
            {
                yield return www;

                // A failed request writes nothing, so the file is still missing and the next
                // Download queues it again.
                if (false == String.IsNullOrEmpty(www.error))
                {
                    Dev.Log.Error(www.error);
                    yield break;
                }

                if (false == Directory.Exists(localPath + path))
                {
                    Directory.CreateDirectory(localPath + path);
                }

                using (FileStream fs = new FileStream(localPath + middlePath, FileMode.Create))
                {
                    byte[] adImage = www.texture.EncodeToPNG();
                    fs.Write(adImage, 0, adImage.Length);
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// The ExtraADTexture fallback is applied at once on every path except an unknown type.
        /// When a random entry is chosen, LoadADImage replaces that texture after the local file
        /// has loaded.
        /// </summary>
        private void AttachRandomAD(string type, Renderer render)
        {
            if (0 == advertList.Count)
            {
                ExtraADTexture(type, render);
            }
            else
            {
                List<ADINFO> adList = null;

                if (false == advertList.TryGetValue(type, out adList))
                {
                    return;
                }

                // The integer overload of Random.Range excludes the upper bound, so with three
                // entries the index is 0, 1 or 2.
                int randomNum = UnityEngine.Random.Range(0, adList.Count);
                string adName = adList[randomNum].textureName;

                StartCoroutine(LoadADImage(adName, type, render));
            }

            ExtraADTexture(type, render);
        }

        private IEnumerator LoadADImage(string name, string type, Renderer render)
        {
            string path = "file://" + Application.persistentDataPath + "/AD_Images/" + name;

            Dev.Log.Warning("load AD Image : " + path);

            using (WWW www = new WWW(path))
            {
                yield return www;

                if (false == String.IsNullOrEmpty(www.error))
                {
                    ExtraADTexture(type, render);
                    Dev.Log.Error(www.error); //뭔가 오류가 있으면 메세지...
                    yield break;
                }

                // LoadImageIntoTexture replaces the texture's contents with the decoded image, so
                // 128 by 128 is only the starting size.
                Texture2D ad = Allocator.Texture2D(128, 128, TextureFormat.ARGB32, false, false);
                texInstList.Add(ad);

                www.LoadImageIntoTexture(ad);

                // The renderer may have been destroyed during the load; Unity's overloaded null
                // comparison also catches that case.
                if (null == render)
                {
                    Destroy(ad);
                    yield break;
                }

                if (null == render.sharedMaterial)
                {
                    Destroy(ad);
                    yield break;
                }

                // Assigning through sharedMaterial changes the material for every renderer that
                // shares it.
                render.sharedMaterial.mainTexture = ad;
            }            
        }

        /// <summary>
        /// For callers that want the texture itself: the callback runs exactly once, with null when
        /// the file could not be loaded.
        /// </summary>
        private IEnumerator LoadADImage(string name, Action<Texture2D> callback)
        {
            string path = "file://" + Application.persistentDataPath + "/AD_Images/" + name;

            Dev.Log.Warning("load AD Image : " + path);

            using (WWW www = new WWW(path))
            {
                yield return www;

                Texture2D ad = null;

                if (false == String.IsNullOrEmpty(www.error))
                {
                    Dev.Log.Error(www.error); //뭔가 오류가 있으면 메세지...
                }
                else
                {
                    ad = Allocator.Texture2D(128, 128, TextureFormat.ARGB32, false, false);
                    texInstList.Add(ad);
                    www.LoadImageIntoTexture(ad);
                }

                callback(ad);
            }
        }

        /// <summary>
        /// Called from OnDestroy; the list is emptied, so a second call releases nothing.
        /// </summary>
        private void DestroyAllTexture()
        {
            if (null != texInstList)
            {
                for (int i = 0; i < texInstList.Count; ++i)
                {
                    Allocator.Release(texInstList[i]);
                }
                texInstList.Clear();
            }
        }

        /// <summary>
        /// Panel, Flag and Cylinder map to bundled textures in the System resource group; any other
        /// type leaves tex null and trips the assertion.
        /// </summary>
        private void ExtraADTexture(string type, Renderer render)
        {
            Texture2D tex = null;

            if (0 == type.CompareTo("Panel"))
            {
                tex = Loader.Inst.GetLoadedResource<Texture2D>(
                    "System", "System/Common/ETC/ADPanelTex.bmp"
                    );
            }
            else if (0 == type.CompareTo("Flag"))
            {
                tex = Loader.Inst.GetLoadedResource<Texture2D>(
                    "System", "System/Common/ETC/ADFlagTex.bmp"
                    );
            }
            else if (0 == type.CompareTo("Cylinder"))
            {
                tex = Loader.Inst.GetLoadedResource<Texture2D>(
                    "System", "System/Common/ETC/ADCylinderTex.bmp"
                    );
            }

            Evaluation.ASSERT(tex);

            texInstList.Add(tex);

            render.sharedMaterial.mainTexture = tex;        
        }

        /// <summary>
        /// Returns a copy of the entries for the type, or null when the type has no entries.
        /// </summary>
        public ADINFO[] GetList(string type)
        {
            return advertList.ContainsKey(type) ? advertList[type].ToArray() : null;
        }

        /// <summary>
        /// Sends a GM command to the server; no code in this class handles the reply.
        /// </summary>
        public void ReqADList()
        {
            RALNEZO.GeneralCmdReq cmd = RALNEZO.GeneralCmdReq.Instance();
            cmd.cmd = "/gmsetting client_ad_resource";
            Network.Proxy.Send(cmd, false);
        }

        /// <summary>
        /// Only objects whose name contains AD_ are considered; ADObjectList then finds the
        /// renderer under the object whose name is a known ad id, together with its type.
        /// </summary>
        public void AttachTarget(GameObject go)
        {
            if (false == go.name.Contains("AD_"))
            {
                return;
            }

            Renderer render = null;
            string type = string.Empty;

            if (true == ADObjectList.Inst.Get(go, out render, out type))
            {
                if (null != render.sharedMaterial)
                {
                    AttachRandomAD(type, render);
                }
                else
                {
                    Log.Warning("Can Not Attach AdTexture. [ " + go.name + " ]");
                }
            }
        }

        public void AttachTarget(string adName, Action<Texture2D> callback)
        {
            StartCoroutine(LoadADImage(adName, callback));
        }
    }
}
