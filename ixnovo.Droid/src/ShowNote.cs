/*
 * Offers the update in a dialog and, if the user accepts, downloads the APK into the public
 * Downloads folder through DownloadManager and installs it. ShowNote asks the question, removes
 * any earlier APK of the same name and queues the download. LocalReceiver, registered for the
 * completion broadcast, checks that this download succeeded and that the APK is signed like the
 * installed app. It then opens the system installer or, when a su binary is found, installs with
 * pm install -r.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.IO;
using AndroidX.Core.Content;

namespace ixnovo.Droid
{
	[Activity]
	public class ShowNote : Activity
	{
		/// <summary>
		/// Set once a download is queued; while it is null, OnDestroy has nothing to unregister.
		/// </summary>
		BroadcastReceiver receiver;
		long downloadId;
		/// <summary>
		/// Assigned in OkAction before any download starts, and DownloadAndInstall relies on that
		/// order.
		/// </summary>
		DownloadManager dm;
		private bool isDeleted;

		private void OkAction(object sender, DialogClickEventArgs e){
			Toast.MakeText(ApplicationContext, "Download app...Attendere", ToastLength.Long).Show();

			dm = (DownloadManager)GetSystemService(DownloadService);
			// The public Downloads directory, where the download is saved.
			Java.IO.File file = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads) + "/" + UpdateServiceConstants.AppApkName);

			// The receiver reads the APK back by this fixed path, so an older file there is
			// removed before downloading again. If the delete fails, the update stops with an
			// error message.
			if (file.Exists())
			{
				isDeleted = file.Delete();
				DeleteAndInstall();
			}
			else
			{
				FirstTimeInstall();
			}
		}

		private void CancelAction(object sender, DialogClickEventArgs e){
			Finish();
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            using (var alert = new AlertDialog.Builder(this))
			{
				alert.SetTitle("Avviso");
				alert.SetMessage("C'è un aggiornamento disponibile. Premere OK per aggiornare.");
				alert.SetPositiveButton("OK", OkAction);
				alert.SetNegativeButton("Cancel", CancelAction);

				AlertDialog dialog = alert.Create();
				dialog.Show();
			}
		}

        private void FirstTimeInstall(){
			DownloadAndInstall();
		}

		void DeleteAndInstall(){
			if (isDeleted)
			{
				DownloadAndInstall();
			}
			else{
				Toast.MakeText(ApplicationContext, "Errore durante l'aggiornamento...Riprova più tardi.", ToastLength.Long).Show();
			}
		}

		void DownloadAndInstall(){
			try
			{
				DownloadManager.Request request = new DownloadManager.Request(Android.Net.Uri.Parse(UpdateServiceConstants.AppDownloadUrl));

				request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, UpdateServiceConstants.AppApkName);

				// Enqueue returns the id that the receiver later uses to find this download's row.
				downloadId = dm.Enqueue(request);

				receiver = new LocalReceiver(ApplicationContext, downloadId, dm, this);

				RegisterReceiver(receiver, new IntentFilter(DownloadManager.ActionDownloadComplete));
			}
			catch (Exception ex)
			{
				App.TrackError(ex);
			}
		}

		public override bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Back finishes the activity, and the base handler is still called afterwards.
			if (keyCode == Keycode.Back){
				Finish();
			}
			return base.OnKeyDown(keyCode, e);
		}

		protected override void OnDestroy()
		{
			// The completion is heard only while the activity is alive; its receiver goes with it.
			if (receiver != null)
				UnregisterReceiver(receiver);
			base.OnDestroy();
		}

	}

	/// <summary>
	/// Handles the DownloadManager completion broadcast for one download id. It is built with the
	/// manager and the owning activity, which starts the installer.
	/// </summary>
	public class LocalReceiver : BroadcastReceiver
	{
		readonly Android.Content.Context ApplicationContext;
		readonly long downloadId;
		readonly DownloadManager dm;
		Activity _parent;

		public LocalReceiver(Android.Content.Context applicationContext, long downloadId, DownloadManager downloadManager, Activity parent)
		{
			this.ApplicationContext = applicationContext;
			this.downloadId = downloadId;
			dm = downloadManager;
			_parent = parent;
		}

		/// <summary>
		/// The device counts as rooted when FindBinary finds a file named su in any of its fixed
		/// directories.
		/// </summary>
		static bool isRooted()
		{
			return FindBinary("su");
		}

		/// <summary>
		/// Returns true only when the APK parses, has signatures, carries this app's package name
		/// and matches the installed signatures. The counts must be equal and each archive
		/// signature must equal one installed signature. For example, archive {A} with installed
		/// {A} passes, {A} with {B} fails, and {A} with {A, B} fails on the count.
		/// </summary>
		static bool IsSignedLikeInstalledApp(Context context, string apkPath)
		{
			var pm = context.PackageManager;
#pragma warning disable CS0618
			var archive = pm.GetPackageArchiveInfo(apkPath, Android.Content.PM.PackageInfoFlags.Signatures);
			if (archive == null || archive.Signatures == null || archive.Signatures.Length == 0 || archive.PackageName != context.PackageName)
				return false;
			var installed = pm.GetPackageInfo(context.PackageName, Android.Content.PM.PackageInfoFlags.Signatures);
#pragma warning restore CS0618
			if (installed?.Signatures == null || installed.Signatures.Length != archive.Signatures.Length)
				return false;
			foreach (var signature in archive.Signatures)
			{
				bool matched = false;
				foreach (var own in installed.Signatures)
				{
					if (own.Equals(signature))
					{
						matched = true;
						break;
					}
				}
				if (!matched)
					return false;
			}
			return true;
		}

		public static bool FindBinary(String binaryName)
		{
			var found = false;
			if (!found)
			{
				String[] places = { "/sbin/", "/system/bin/", "/system/xbin/", "/data/local/xbin/",
							"/data/local/bin/", "/system/sd/xbin/", "/system/bin/failsafe/", "/data/local/" };

				// Stops at the first directory that holds the file; when none does, the method
				// returns false.
				foreach (String where in places)
				{
					if (new File(where + binaryName).Exists())
					{
						found = true;
						break;
					}
				}
			}
			return found;
		}

		public override void OnReceive(Context context, Intent intent)
		{
			if (DownloadManager.ActionDownloadComplete.Equals(intent.Action))
			{
				Toast.MakeText(ApplicationContext, "Download Completato", ToastLength.Short).Show();

				// Id of the download that just finished, or 0 when the extra is absent.
				var completedId = intent.GetLongExtra(DownloadManager.ExtraDownloadId, 0);

				DownloadManager.Query q = new DownloadManager.Query();

				// Looks up the row of the download this receiver was made for.
				q.SetFilterById(downloadId);

				Android.Database.ICursor c = dm.InvokeQuery(q);
				if (c.MoveToFirst())
				{
					var columnIndex = c.GetColumnIndex(DownloadManager.ColumnStatus);

					if ((int)DownloadStatus.Successful == c.GetInt(columnIndex))
					{
						var uriString = c.GetString(c.GetColumnIndex(DownloadManager.ColumnLocalUri));
						if (completedId == c.GetInt(0))
						{
							// Without root, the system installer opens and the user confirms the
							// install.
							if (!isRooted())
							{
								Intent installIntent = new Intent(Intent.ActionView);
								installIntent.AddFlags(ActivityFlags.GrantReadUriPermission 
												| ActivityFlags.GrantWriteUriPermission 
												| ActivityFlags.NewTask);
								String apkPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads) + "/" + UpdateServiceConstants.AppApkName;

								App.WriteToLog(apkPath);
								// An APK that fails the signature check is not offered for
								// install, and the cursor is closed before returning.
								if (!IsSignedLikeInstalledApp(context, apkPath))
								{
									Toast.MakeText(ApplicationContext, "Errore durante l'aggiornamento...Riprova più tardi.", ToastLength.Long).Show();
									c.Close();
									return;
								}
								Java.IO.File file = new Java.IO.File(apkPath);
								// The installer receives a content URI from the app's
								// FileProvider, made readable by the grant flags set above, in
								// place of a file path.
								Android.Net.Uri package = FileProvider.GetUriForFile(context, "it.obteren.ixnovo.fileprovider", file);
								installIntent.SetDataAndType(package, "application/vnd.android.package-archive");
								_parent.StartActivity(installIntent);
								Toast.MakeText(ApplicationContext, "Installo Applicazione...", ToastLength.Short).Show();
							}
							else{

								Toast.MakeText(ApplicationContext, "Installo Applicazione...Attendere", ToastLength.Long).Show();

								Java.IO.File file = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads) + "/" + UpdateServiceConstants.AppApkName);

								// A missing file skips both branches, so only the earlier toast is
								// shown.
								if (file.Exists() && !IsSignedLikeInstalledApp(context, file.AbsolutePath))
								{
									Toast.MakeText(ApplicationContext, "Errore durante l'aggiornamento...Riprova più tardi.", ToastLength.Long).Show();
								}
								else if (file.Exists())
								{
									try
									{
										// -r reinstalls over the existing app and keeps its data.
										string command = "pm install -r " + file.AbsolutePath;

										Java.Lang.Process process = Java.Lang.Runtime.GetRuntime().Exec(new string[] { "su", "-c", command });
										// WaitFor blocks OnReceive until the su process ends.
										process.WaitFor();
										Toast.MakeText(ApplicationContext, "App aggiornata con successo.", ToastLength.Short).Show();
									}
									catch (Exception)
									{
										Toast.MakeText(ApplicationContext, "Errore durante l'aggiornamento...Riprova più tardi.", ToastLength.Long).Show();
									}
								}
							}
						}
					}
				}
				c.Close();
			}


		}


	}
		
}
