/*
 * Downloads and unpacks the miner archives the app needs before switching to the main view.
 * Attaching the view checks free disk space and calls startDownload. That call either goes
 * straight to the main view, or starts minerDownloadingTask, which fetches the miner list from the
 * API, reuses archives whose checksum already matches, probes download URLs for sizes, and then
 * hands off to downloadNextMiner. Each WebClient download then chains to the next through the
 * completion event, and extractMiners runs after the last one. The fields miners, currentMiner,
 * alreadyDownloadedSize and totalSize are shared by these steps, and every failure path resets the
 * progress display and shows the try-again button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.Api;
using JalsaVel.Api.Model;
using JalsaVel.Log;
using JalsaVel.Mining;
using JalsaVel.Multithreading;
using JalsaVel.Notification;
using JalsaVel.Network;
using JalsaVel.Translation;
using JalsaVel.UI.Control;
using JalsaVel.Util;

namespace JalsaVel.Views
{
    public class DownloadingView : UserControl
    {
        /// <summary>
        /// Outcome of one preparation pass; each value other than Ok selects the notification shown
        /// after the pass.
        /// </summary>
        private enum DownloadingResult
        {
            Ok, ApplicationOffline, CannotFindMiner
        };

        /// <summary>
        /// One client is reused for every archive; its two event handlers, attached once in
        /// InitializeComponent, drive the download chain.
        /// </summary>
        private WebClient client = new WebClient();

        private SimpleTask minerDownloadingTask;

        /// <summary>
        /// Sum of Size over the miners list, used as the denominator for progress.
        /// </summary>
        private long totalSize;

        /// <summary>
        /// Bytes of archives already finished; the progress handler adds the current file's
        /// BytesReceived to this.
        /// </summary>
        private long alreadyDownloadedSize;

        /// <summary>
        /// Index into miners of the archive in progress; advanced on success and when an entry is
        /// skipped.
        /// </summary>
        private int currentMiner;

        private List<Miner> miners;

        /// <summary>
        /// Cached API response, refetched only when null or not 200, so a retry after a successful
        /// fetch reuses the same Miner objects, their URL lists and their failure counts.
        /// </summary>
        private CustomResponse<MinersResponse> minersReponse;

        public DownloadingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The XAML must be loaded before RefreshTranslation and changeErrorVisibility, because the
        /// control properties resolve by name from the loaded tree.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            RefreshTranslation();
            changeErrorVisibility(false);

            Directory.CreateDirectory(Constants.JalsaVelPathMiners);

            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadFileCompleted += client_DownloadFileCompleted;

            preapareDownloadingTask();
        }

        /// <summary>
        /// Retry entry point: clears the error state and runs the whole flow again, including the
        /// empty-miners wait.
        /// </summary>
        private void TryAgain_Click(object sender, RoutedEventArgs e)
        {
            tryAgain.IsVisible = false;
            changeErrorVisibility(false);
            startDownload(firstTry: true);
        }

        /// <summary>
        /// The flow starts here; without enough free space, nothing is downloaded and only the
        /// try-again button and a notification appear.
        /// </summary>
        private void DownloadingView_AttachedToVisualTree(object sender, Avalonia.VisualTreeAttachmentEventArgs e)
        {
            if (DriveUtil.IsEnoughFreeSpace())
            {
                startDownload(firstTry: true);
            }
            else
            {
                restoreDefaultText(true);

                NotificationManager.Show(TranslationManager.T.Notification.NotEnoughFreeSpace);
            }
        }

        private void RefreshTranslation()
        {
            extractingError.Text = TranslationManager.T.View.Downloading.ExtractingAntivirusInfo;
            downloadingHeader.Text = TranslationManager.T.View.Downloading.DownloadingHeader;
            tryAgain.Content = TranslationManager.T.Common.TryAgain;
            discordLink.Text = TranslationManager.T.Common.DiscordLink;
            discordInfo.Text = TranslationManager.T.View.Downloading.DiscordDownloadingHelp;
        }

        /// <summary>
        /// Builds the task once; every Start re-runs the delegate, which resets its working state
        /// first, and posts all UI changes through MainThreadTask.Run.
        /// </summary>
        private void preapareDownloadingTask()
        {
            minerDownloadingTask = new SimpleTask("MINERS_DOWNLOADING_TASK", delegate
            {
                // Fresh list and counters per run, so a retry's progress starts from zero.
                miners = new List<Miner>();

                currentMiner = 0;
                alreadyDownloadedSize = 0;

                // Skipped when a cached 200 response exists, so the URL insertion below runs only
                // once per fetched list and never duplicates the primary URL.
                if (minersReponse == null || minersReponse.StatusCode != 200)
                {
                    minersReponse = ApiManager.GetMiners();

                    if (minersReponse.StatusCode == 200)
                    {
                        foreach (Miner miner in minersReponse.Response.Data)
                        {
                            if (miner.AlternateUrls == null)
                            {
                                miner.AlternateUrls = new List<string>();
                            }

                            // The primary Url goes to index 0, so the list always has at least one
                            // entry. DownloadingFailures is a parallel array of per-URL failure
                            // counts.
                            miner.AlternateUrls.Insert(0, miner.Url);
                            miner.DownloadingFailures = new int[miner.AlternateUrls.Count];
                        }
                    }
                }

                DownloadingResult result = DownloadingResult.Ok;

                List<string> uniqueVersionsToDownload = new List<string>();

                if (minersReponse.StatusCode == 200)
                {
                    foreach (BaseMiner miner in MinerManager.UniqueMiners)
                    {
                        if (!miner.HasAllFiles())
                        {
                            uniqueVersionsToDownload.Add(miner.Version);
                        }
                    }

                    foreach (string version in uniqueVersionsToDownload)
                    {
                        Miner miner = minersReponse.Response.Data.Find(m => m.Version == version);

                        if (miner != null)
                        {
                            string minerFilename = Path.Combine(Constants.JalsaVelPathMiners, miner.Version + ".zip");

                            // An archive already on disk with a matching checksum is kept without
                            // probing any URL. Its Size stays as the API gave it.
                            if (miner.Checksum != null && File.Exists(minerFilename) &&
                                miner.Checksum.Replace("sha256:", string.Empty).ToUpper() == Cryptography.GetSha256Checksum(minerFilename))
                            {
                                miners.Add(miner);
                            }
                            else
                            {
                                long size = 0;

                                // URLs are probed in order, and each one that does not report a
                                // positive length gets a failure. Example: three URLs where the
                                // first returns 0 and the second returns 5000000 end with failures
                                // [1,0,0] and size 5000000, so the download later uses index 1.
                                for (int i = 0; i < miner.AlternateUrls.Count; i++)
                                {
                                    size = NetworkClient.GetContentLength(miner.AlternateUrls[i]);

                                    if (size > 0)
                                    {
                                        break;
                                    }

                                    miner.DownloadingFailures[i]++;
                                }

                                if (size > 0)
                                {
                                    miner.Size = size;
                                    miners.Add(miner);
                                }
                                else
                                {
                                    // A single version with no reachable URL aborts the whole
                                    // pass; versions after it are not examined.
                                    result = DownloadingResult.ApplicationOffline;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            LogManager.Warn($"Cannot find miner: {version}");
                            // A version that is missing from the API list also aborts the pass.
                            result = DownloadingResult.CannotFindMiner;
                            break;
                        }
                    }
                }
                else
                {
                    result = DownloadingResult.ApplicationOffline;
                }

                switch (result)
                {
                    case DownloadingResult.Ok:

                        totalSize = miners.Sum(m => m.Size);

                        // The download chain starts on the main thread, where the WebClient events
                        // also update controls.
                        MainThreadTask.Run(delegate { downloadNextMiner(); });

                        break;
                    case DownloadingResult.ApplicationOffline:

                        MainThreadTask.Run(delegate
                        {
                            restoreDefaultText(true);
                            NotificationManager.Show(TranslationManager.T.Notification.ApplicationIsOffline);
                        });

                        break;
                    case DownloadingResult.CannotFindMiner:

                        MainThreadTask.Run(delegate
                        {
                            restoreDefaultText(true);
                            NotificationManager.Show(TranslationManager.T.Notification.CannotFindMinersUrl);
                        });

                        break;
                }
            }, -1);
        }

        /// <summary>
        /// Picks the URL with the fewest failures, and ties go to the lowest index. Example:
        /// [1,0,0] gives 1 and [0,0] gives 0. Min never sees an empty array, because index 0 always
        /// holds the primary URL.
        /// </summary>
        private int getMinerUrlIndex(Miner miner)
        {
            int min = miner.DownloadingFailures.Min();

            return miner.DownloadingFailures.ToList().FindIndex(f => f == min);
        }

        private string getMinerUrl(Miner miner)
        {
            int index = getMinerUrlIndex(miner);

            return miner.AlternateUrls[index];
        }

        /// <summary>
        /// firstTry allows one extra check of MinerManager.Miners after the wait task fires before
        /// the calculator error is shown.
        /// </summary>
        private void startDownload(bool firstTry)
        {
            if (MinerManager.AreAllMinersFilesAvailable(false))
            {
                ViewManager.SwitchView(ViewManager.Views.Main, true);
            }
            else
            {
                // The download needs MinerManager.Miners to be populated; when it is empty, a
                // one-shot task waits and then re-checks through LoadingMinersUrlError.
                if (MinerManager.Miners.Any())
                {
                    progressSize.Text = TranslationManager.T.View.Downloading.CheckingMinersUrl;

                    minerDownloadingTask.Start();
                }
                else
                {
                    void LoadingMinersUrlError()
                    {
                        if (firstTry)
                        {
                            startDownload(firstTry: false);
                        }
                        else
                        {
                            restoreDefaultText(true);

                            NotificationManager.Show(TranslationManager.T.Notification.CannotChooseBestMinerFromCalulator);
                        }
                    };

                    // Declared before assignment so the delegate can capture the variable and stop
                    // its own task on its first run.
                    SimpleTask task = null;

                    progressSize.Text = TranslationManager.T.View.Downloading.ChoosingBestMiners;
                    task = new SimpleTask("WAITING_FOR_CALCULATOR", delegate
                    {
                        task.Stop();

                        MainThreadTask.Run(LoadingMinersUrlError);
                    }, 5);

                    task.SkipLoop();
                    task.Start();
                }
            }
        }

        #region Download Methods

        /// <summary>
        /// Progress covers all archives together. Example: 30 MB already finished plus 12 MB
        /// received, out of 100 MB, gives a ceiling of 42%. The value is clamped at 100 so the bar
        /// cannot overshoot when received bytes exceed the probed sizes.
        /// </summary>
        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            long downloadedSize = alreadyDownloadedSize + e.BytesReceived;

            double percentValue = Math.Ceiling((double)downloadedSize / totalSize * 100);

            progressSize.Text = $"{DriveUtil.ConvertBytesToMegabytes(downloadedSize).ToString("F1")}MB / {DriveUtil.ConvertBytesToMegabytes(totalSize).ToString("F1")}MB";

            if (percentValue > 100)
            {
                percentValue = 100;
            }

            progressPercentage.Text = $"{percentValue.ToString()}%";

            progressBar.Value = percentValue;
        }

        /// <summary>
        /// A null checksum counts as a match. Otherwise the archive must exist, and its SHA-256
        /// must equal the expected value with the "sha256:" prefix stripped and upper-cased.
        /// </summary>
        private bool hasMatchingChecksum(Miner miner)
        {
            if (miner.Checksum == null)
            {
                return true;
            }

            string minerFilename = Path.Combine(Constants.JalsaVelPathMiners, miner.Version + ".zip");

            return File.Exists(minerFilename) &&
                miner.Checksum.Replace("sha256:", string.Empty).ToUpper() == Cryptography.GetSha256Checksum(minerFilename);
        }

        /// <summary>
        /// A download that errors or fails the checksum counts as a failure.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && hasMatchingChecksum(miners[currentMiner]))
            {
                alreadyDownloadedSize += miners[currentMiner].Size;

                currentMiner++;
                downloadNextMiner();
            }
            else
            {
                // The failure is charged to the URL just used; getMinerUrlIndex returns the same
                // index here because the counts have not changed since the download started.
                int index = getMinerUrlIndex(miners[currentMiner]);
                miners[currentMiner].DownloadingFailures[index]++;

                // Retries while some URL has fewer failures than index 0. Example: [0,0] fails at
                // 0 to give [1,0], then retries at index 1; a second failure gives [1,1] and the
                // download stops with an error.
                if (miners[currentMiner].DownloadingFailures.Any(m => m < miners[currentMiner].DownloadingFailures[0]))
                {
                    downloadNextMiner();
                }
                else
                {
                    restoreDefaultText(true);

                    NotificationManager.Show(TranslationManager.T.Notification.DownloadingMinersError);
                }
            }
        }

        /// <summary>
        /// Recurses through the list. Entries whose Size is not positive are not downloaded but are
        /// still extracted later. Passing the end starts extraction.
        /// </summary>
        private void downloadNextMiner()
        {
            if (currentMiner < miners.Count)
            {
                if (miners[currentMiner].Size > 0)
                {
                    var url = getMinerUrl(miners[currentMiner]);

                    client.DownloadFileAsync(new Uri(url), Path.Combine(Constants.JalsaVelPathMiners, miners[currentMiner].Version + ".zip"));
                }
                else
                {
                    currentMiner++;
                    downloadNextMiner();
                }
            }
            else
            {
                extractMiners();
            }
        }

        /// <summary>
        /// All archives are extracted on a worker task, and the first exception stops the rest. The
        /// view switch or the error display happens after the await.
        /// </summary>
        private async void extractMiners()
        {
            progressSize.Text = TranslationManager.T.Notification.Extracting;

            try
            {
                await Task.Run(delegate
                {
                    foreach (Miner miner in miners)
                    {
                        ArchiveUtil.ExtractToDirectory(Path.Combine(Constants.JalsaVelPathMiners, miner.Version + ".zip"), Path.Combine(Constants.JalsaVelPathMiners, miner.Version), true, skipZipFolder: true);
                    }
                });

                ViewManager.SwitchView(ViewManager.Views.Main, true);
            }
            catch (Exception ex)
            {
                LogManager.Error(ex.ToString());

                changeErrorVisibility(true);
                restoreDefaultText(true);

                NotificationManager.Show(TranslationManager.T.Notification.ExtractingError);
            }
        }

        #endregion

        #region Restore methods

        private void changeErrorVisibility(bool isVisible)
        {
            if (isVisible)
            {
                errorIcon.IsVisible = true;
                errorMessage.IsVisible = true;
            }
            else
            {
                errorIcon.IsVisible = false;
                errorMessage.IsVisible = false;
            }
        }

        /// <summary>
        /// Shared by every failure path so the display shows no leftover partial progress.
        /// </summary>
        private void restoreDefaultText(bool isTryAgainVisible)
        {
            if (isTryAgainVisible)
            {
                tryAgain.IsVisible = true;
            }
            else
            {
                tryAgain.IsVisible = false;
            }

            progressPercentage.Text = "0%";
            progressBar.Value = 0;
            progressSize.Text = "0 MB / ? MB";
        }

        #endregion

        #region Controls

        /// <summary>
        /// Each control property calls FindControl on every access; no lookup result is stored.
        /// </summary>
        internal JalsaVel.UI.Control.TextBlock downloadingHeader => this.FindControl<JalsaVel.UI.Control.TextBlock>("downloadingHeader");

        internal ProgressBar progressBar => this.FindControl<ProgressBar>("progressBar");

        internal JalsaVel.UI.Control.TextBlock progressSize => this.FindControl<JalsaVel.UI.Control.TextBlock>("progressSize");

        internal JalsaVel.UI.Control.TextBlock progressPercentage => this.FindControl<JalsaVel.UI.Control.TextBlock>("progressPercentage");

        internal JalsaVel.UI.Control.Image image => this.FindControl<JalsaVel.UI.Control.Image>("image");

        internal Avalonia.Controls.Grid errorMessage => this.FindControl<Avalonia.Controls.Grid>("errorMessage");

        internal JalsaVel.UI.Control.TextBlock extractingError => this.FindControl<JalsaVel.UI.Control.TextBlock>("extractingError");

        internal JalsaVel.UI.Control.TextBlock discordInfo => this.FindControl<JalsaVel.UI.Control.TextBlock>("discordInfo");

        internal JalsaVel.UI.Control.TextBlock discordLink => this.FindControl<JalsaVel.UI.Control.TextBlock>("discordLink");

        internal JalsaVel.UI.Control.Icon errorIcon => this.FindControl<JalsaVel.UI.Control.Icon>("errorIcon");

        internal Button tryAgain => this.FindControl<Button>("tryAgain");

        #endregion
    }
}
