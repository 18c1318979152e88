/*
 * Keeps a local cache of images downloaded by URL, in an images folder under the application data
 * directory. DownloadFile maps a URL and a name to a file path and returns a cached file that is
 * under two days old. Otherwise it downloads the file either on the calling thread or on a new
 * thread. For background loads, ImageDictionaryAsync records which paths are in progress so the
 * same file is not fetched twice at once, and ImageAsyncLoad announces each finished file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RestSharp;
using RestSharp.Extensions;
namespace Quarerel.Core
{
	public static class Image{
		private static string Path;

		public static void Init(){
			Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),"images");
		}

		/// <summary>
		/// Returns false and starts a background download when the file is missing; the caller can
		/// wait for ImageAsyncLoad.
		/// </summary>
		public static bool CheckImage(string path){
			var name = getName (path);
			if (!File.Exists (System.IO.Path.Combine (Path,name))) {
				DownloadFile(path,name,false,true);
				return false;
			}
			return true;
		}

		public static string GetPath(string path){
			var name = getName (path);
			return System.IO.Path.Combine(Path,name);
		}

		/// <summary>
		/// Takes the last '/' segment, so "img/a/cat.png" gives "cat.png"; a string without '/' is
		/// used whole.
		/// </summary>
		private static string getName(string path){
			var pathArray = path.Split ('/');
			var name = path;
			if (pathArray.Length > 1)
				name = pathArray [pathArray.Length - 1];
			return name;
		}

		public static event EventHandler<ImageLoadAsyncArgs> ImageAsyncLoad;

		/// <returns>Полный путь</returns>
		/// <param name="url">Url.</param>
		/// <param name="asyncLoad">Если <c>true</c> то асинхронная загрузка</param>
		public static String DownloadFile(String url, string filename, bool onlyNew = false, bool asyncLoad=false) {
			if (string.IsNullOrEmpty (url))
				return string.Empty;
			var environmentDataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			var Ext = System.IO.Path.GetExtension (url);
			// The URL's extension is appended unless the name already contains it: a URL ending
			// "p.jpg" with name "p" gives "p.jpg". A file written within the last two days counts
			// as fresh; an older one is downloaded again.
			var FullPath=string.Empty;
			// Делаем пути действиетльного файла
			if (filename.Contains(Ext)) {
				FullPath = System.IO.Path.Combine (environmentDataDir, "images", filename);
			} else {
				FullPath = System.IO.Path.Combine (environmentDataDir, "images", string.Format ("{0}{1}",filename, Ext));
			}
			// создаем папку


			if (!System.IO.Directory.Exists (System.IO.Path.Combine (environmentDataDir, "images"))) {
				System.IO.Directory.CreateDirectory (System.IO.Path.Combine (environmentDataDir, "images"));
			} 
			// проверяем загружен-ли соотвействующий файл 
			if (File.Exists (FullPath)) {
				// загружен, проверяем на синхронизацию файлов
				if(File.GetLastWriteTimeUtc(FullPath).AddDays(2) > DateTime.UtcNow)
					return FullPath;
			}
			if (asyncLoad) {
				// checkStatus is false only while a download for this path is running; setImage
				// with the default false marks it running, and the ImageAsyncLoad handler in
				// ImageDictionaryAsync marks it done.
				if (ImageDictionaryAsync.checkStatus (FullPath)) {
					ImageDictionaryAsync.setImage (FullPath);
					new System.Threading.Thread (() => {
						try {
							var client = new RestClient (url);
							RestRequest req = new RestRequest ();
							req.Timeout = 5000;
							client.DownloadData (req).SaveAs (FullPath);
							if (ImageAsyncLoad != null)
								ImageAsyncLoad (new Object (), new ImageLoadAsyncArgs (FullPath, url, filename));
						} catch (Exception e) {
							// A partial file is deleted on failure so File.Exists does not treat
							// it as cached. The path is no longer in progress, so a later async
							// call for it downloads it again.
							Console.WriteLine (e);
							if (File.Exists (FullPath))
								File.Delete (FullPath);
							ImageDictionaryAsync.setImage (FullPath, true);
						}
					}).Start ();
				}
				// Returns the path at once, before the file exists.
				return FullPath;
			} else {
				using (var writer = File.Create (FullPath)) {
					var client = new RestClient (url);
					RestRequest req = new RestRequest ();
					// The response stream is copied straight into the file opened above.
					req.ResponseWriter = responseStream => {
	                    responseStream.CopyTo(writer);
               		 };
					client.DownloadData (req);
					return FullPath;
				}
			}
		}




	}

	public class ImageLoadAsyncArgs: EventArgs{
		public ImageLoadAsyncArgs(String Path, string Url, string FileName)
		{
			this.LocalPath = Path;
			this.Url = Url;
			this.FileName = FileName;
		}
		public String LocalPath {get; private set;}
		public string Url {get; private set;}
		public string FileName {get; private set;}
	}

	public class ImageDictionaryAsync{
		/// <summary>
		/// Maps a path to its status: false while a download runs, true once it has ended; a path
		/// that is not present counts as true.
		/// </summary>
		static Dictionary<string,bool> Images = new Dictionary<string, bool>();

		/// <summary>
		/// The static constructor runs before checkStatus is first used, so this handler is in
		/// place before any background load starts.
		/// </summary>
		static ImageDictionaryAsync(){
			Image.ImageAsyncLoad += (sender, e) => {
				setImage(e.LocalPath,true);
			};
		}

		// Downloads mark their paths from their own threads, so every access takes the lock.
		public static void setImage(string path, bool status = false){
			lock (Images) {
				if(!Images.ContainsKey(path))
					Images.Add(path,status);

				Images[path] = status;
			}
		}
		public static bool checkStatus(string path){
			lock (Images) {
				if(Images.ContainsKey(path))
					return Images[path];
				return true;
			}
		}
	}
}
