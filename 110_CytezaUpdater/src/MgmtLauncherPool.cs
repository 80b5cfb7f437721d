/*
 * Coordinates several launcher processes through a shared XML store file, LauncherPoolStore.xml,
 * under Launcher.CommonAppDataDir. The file lists launcher ids with timestamps plus a
 * post-processing flag with its own timestamp. A timestamp counts as alive for five minutes, and
 * one lying in the future is treated as stale. Create makes the file unless a live pool already
 * exists. Add and Actualize insert or refresh an entry, and Remove drops one. Remove and
 * CanStartPostProcessing delete the file once nothing alive remains. Writers reopen the file on
 * every call with restricted sharing and retry up to three times, 500 ms apart, to cope with other
 * processes holding it.
 */
using System;

namespace Cyteza.Updater
{
    public class MgmtLauncherPool
    {
        public class LauncherInfo
        {
            public Guid LauncherId { get; set; }

            public DateTime LifeStamp { get; set; }

            public LauncherInfo()
            { }

            /// <summary>
            /// The id string must be in a Guid format or the constructor throws FormatException.
            /// The stamp is parsed with the invariant culture that Write used to format it.
            /// </summary>
            public LauncherInfo(string launcherId, string lifeStamp)
            {
                LauncherId = new Guid(launcherId);
                LifeStamp = DateTime.Parse(lifeStamp, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public enum LauncherPoolState 
        {
            Exists,
            Created
        }

        /// <summary>
        /// Five minutes: the lifetime window applied to both launcher entries and the
        /// post-processing flag.
        /// </summary>
        private static TimeSpan ElapsedTime = new TimeSpan(0, 5, 0); // 5 Minuten

        private static string LauncherPoolStoreFile
        {
            get
            {
                return System.IO.Path.Combine(Launcher.CommonAppDataDir, "LauncherPoolStore.xml");
            }
        }

        public static LauncherPoolState Create()
        {
            // DeletePool calls CanStartPostProcessing, which deletes a pool whose entries are all
            // stale. A stale pool is therefore removed here and recreated empty below.
            if (PoolExists() && !DeletePool)
            {
                return LauncherPoolState.Exists;
            }
            try
            {
                // CreateNew throws IOException if another process created the file after the check
                // above. That exception and any other are caught below and reported as Exists.
                using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.CreateNew))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                    Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = new Xsd.LauncherPoolStore.launcherPoolStore();
                    
                    serializer.Serialize(stream, store);
                    
                    return LauncherPoolState.Created;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return LauncherPoolState.Exists;
            }
        }

        private static bool PoolExists()
        {
            bool ret = false;

            if (System.IO.File.Exists(LauncherPoolStoreFile))
            {
                try
                {
                    // File.Open with only a mode opens for read and write with no sharing, so this
                    // fails whenever another process has the file open.
                    using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                        Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                        ret = true;
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    Logger.LogException(ex);
                }
                catch (System.IO.IOException ex)
                {
                    Logger.LogException(ex);
                    // Any other IO failure, such as the file being locked by another launcher, is
                    // taken to mean the pool exists.
                    ret = true;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    // Remaining failures, such as content the serializer cannot read, delete the
                    // file so the next Create can write a fresh one.
                    System.IO.File.Delete(LauncherPoolStoreFile);
                }
            }
            return ret;
        }

        public static LauncherInfo Add()
        {
            LauncherInfo info = new LauncherInfo();
            info.LauncherId = Guid.NewGuid();
            info.LifeStamp = DateTime.Now;
            // The new entry is returned only when Write stored it; after three failed attempts, or
            // with no pool file, the caller gets null.
            if (Write(info))
            {
                return info;
            }
            return null;
        }

        public static System.Collections.Generic.List<LauncherInfo> GetLauncherInfos()
        {
            // Read-only access with ReadWrite sharing lets this run while another process writes.
            // A missing file throws FileNotFoundException to the caller.
            using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                System.Collections.Generic.List<LauncherInfo> ret = new System.Collections.Generic.List<LauncherInfo>((store.launcherInfo == null) ? 0 : store.launcherInfo.Length);
                if (store.launcherInfo != null)
                {
                    foreach (Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo info in store.launcherInfo)
                    {
                        ret.Add(new LauncherInfo(info.launcherId, info.lifeStamp));
                    }
                }

                return ret;
            }
        }

        public static bool Actualize(ref LauncherInfo launcherInfo)
        {
            // The caller's object gets the new stamp even when the write then fails.
            launcherInfo.LifeStamp = System.DateTime.Now;
            return Write(launcherInfo);
        }

        public static bool IsPostProcessingActivated
        {
            get 
            {
                // Create runs first so the file exists before it is opened. A stale pool is
                // replaced by an empty store here, which reads as not activated.
                Create();

                using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                    Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                    return IsPostProcessingActive(store);
                }
            }
        }

        public static bool SetPostProcessingActivated(bool activate)
        {
            Create();

            int failedAttempts = 0;
            while (failedAttempts < 3)
            {
                try
                {
                    // FileShare.Read lets readers in but blocks other writers during the
                    // read-modify-write; a sharing conflict lands in the retry loop below.
                    using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                        Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                        if (store.postProcessing == null)
                        {
                            store.postProcessing = new Cyteza.Updater.Xsd.LauncherPoolStore.postProcessing();
                        }
                        store.postProcessing.activated = activate;
                        // The stamp is written in invariant format so that IsPostProcessingActive
                        // can parse it back on any machine culture.
                        store.postProcessing.lifeStamp = System.Convert.ToString(System.DateTime.Now, System.Globalization.CultureInfo.InvariantCulture);

                        // Truncating before serializing keeps a shorter new document from leaving
                        // the old tail in the file. The seek puts the write position back at the
                        // start after the earlier read.
                        stream.SetLength(0);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        serializer.Serialize(stream, store);

                        return true;
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    // A missing file is not retried and is rethrown to the caller; other failures
                    // wait 500 ms and count toward the three attempts.
                    throw;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    System.Threading.Thread.Sleep(500);
                    failedAttempts++;
                }
            }
            return false;
        }

        public static bool CanStartPostProcessing
        {
            get
            {
                // Without a readable pool there is nothing blocking post-processing.
                if (!PoolExists())
                {
                    return true;
                }
                try
                {
                    // The handle allows FileShare.Delete, so the File.Delete below can remove the
                    // file while this handle is still open.
                    using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Delete))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                        Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                        System.Collections.Generic.List<Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo> infos = null;
                        if (store.launcherInfo != null)
                        {
                            infos = new System.Collections.Generic.List<Xsd.LauncherPoolStore.launcherInfo>(store.launcherInfo);
                        }

                        // True only when post-processing is not active and every launcher entry is
                        // stale or none remain. In that case the pool is deleted before returning.
                        if (CanDeletePool(store, infos))
                        {
                            System.IO.File.Delete(LauncherPoolStoreFile);
                            return true;
                        }
                        return false;
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    // A file removed by another process after the existence check counts as no
                    // pool.
                    return true;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    throw;
                }
            }
        }

        public static bool Remove(LauncherInfo launcherInfo)
        {
            int failedAttempts = 0;
            while (failedAttempts < 3)
            {
                try
                {
                    using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Delete))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                        Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                        // Exists returns -1 for an unknown id or a null array, so removing an
                        // unknown launcher leaves the list unchanged.
                        int indexToRemove = Exists(store.launcherInfo, launcherInfo.LauncherId.ToString());

                        System.Collections.Generic.List<Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo> infos = null;
                        if (store.launcherInfo != null)
                        {
                            infos = new System.Collections.Generic.List<Xsd.LauncherPoolStore.launcherInfo>(store.launcherInfo);
                        }

                        if (indexToRemove > -1)
                        {
                            infos.RemoveAt(indexToRemove);

                        }
                        // The decision uses the remaining entries. If at least one live entry
                        // remains, stale entries are kept and the file is rewritten instead of
                        // deleted.
                        if (CanDeletePool(store, infos))
                        {
                            System.IO.File.Delete(LauncherPoolStoreFile);
                        }
                        else 
                        {
                            store.launcherInfo = infos.ToArray();

                            stream.SetLength(0);
                            stream.Seek(0, System.IO.SeekOrigin.Begin);
                            serializer.Serialize(stream, store);
                        }
                        return true;
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    // A missing file returns false at once instead of using the retry loop.
                    return false;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    System.Threading.Thread.Sleep(500);
                    failedAttempts++;
                }
            }
            return false;
        }

        private static bool DeletePool
        {
          // Reading this property can delete the pool file as a side effect, through
          // CanStartPostProcessing.
          get { return CanStartPostProcessing; }
        }

        private static bool IsPostProcessingActive(Xsd.LauncherPoolStore.launcherPoolStore pool)
        {
            // Active means the flag is set and its stamp lies within the last five minutes. For
            // example, with a stamp of 10:00, a current time of 10:04 is active, 10:06 is not, and
            // 09:59 is not, because the stamp lies in the future.
            if ((pool.postProcessing != null) && pool.postProcessing.activated)
            {
                DateTime lifeStamp = DateTime.Parse(pool.postProcessing.lifeStamp, System.Globalization.CultureInfo.InvariantCulture);

                if ((DateTime.Now > (lifeStamp + ElapsedTime)) || // pool is elapsed
                (DateTime.Now < lifeStamp)) // systemtime of the local instance is lower than in pool info - so this info is not to trust
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        private static bool CanDeletePool(Xsd.LauncherPoolStore.launcherPoolStore pool, System.Collections.Generic.List<Xsd.LauncherPoolStore.launcherInfo> infos)
        {
            if (IsPostProcessingActive(pool))
            {
                return false;
            }

            // No entries at all makes the pool deletable once post-processing is inactive.
            if ((infos == null) || (infos.Count == 0))
            {
                return true;
            }

            DateTime now = DateTime.Now;
            int toDelete = 0;
            foreach (Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo info in infos)
            {
                DateTime lifeStamp = DateTime.Parse(info.lifeStamp, System.Globalization.CultureInfo.InvariantCulture);
                if ((now > (lifeStamp + ElapsedTime)) || // info is elapsed
                    (DateTime.Now < lifeStamp)) // systemtime of the local instance is lower than in pool info - so this info is not to trust
                {
                    toDelete++;
                }
            }

            // Deletable only when every entry is stale. For example, with one entry stamped ten
            // minutes ago and one two minutes ago, toDelete is 1 against a count of 2, so the
            // result is false.
            return toDelete == infos.Count;
        }

        private static bool Write(LauncherInfo launcherInfo)
        {
            int failedAttempts = 0;
            while (failedAttempts < 3)
            {
                try
                {
                    using (System.IO.FileStream stream = System.IO.File.Open(LauncherPoolStoreFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore));

                        Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore store = serializer.Deserialize(stream) as Cyteza.Updater.Xsd.LauncherPoolStore.launcherPoolStore;

                        int indexToWrite = Exists(store.launcherInfo, launcherInfo.LauncherId.ToString());

                        // An existing id only has its stamp updated; a new id is appended by
                        // copying the array into a list and back.
                        if (indexToWrite > -1)
                        {
                            // Convert.ToString with the invariant culture gives a format such as
                            // 03/15/2024 14:05:09, which DateTime.Parse reads back; the fractional
                            // seconds are lost.
                            store.launcherInfo[indexToWrite].lifeStamp = System.Convert.ToString(launcherInfo.LifeStamp, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            System.Collections.Generic.List<Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo> infos;
                            if (store.launcherInfo == null)
                            {
                                infos = new System.Collections.Generic.List<Xsd.LauncherPoolStore.launcherInfo>();
                            }
                            else
                            {
                                infos = new System.Collections.Generic.List<Xsd.LauncherPoolStore.launcherInfo>(store.launcherInfo);
                            }

                            Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo info = new Xsd.LauncherPoolStore.launcherInfo();
                            // Convert.ToString on a Guid gives the lowercase hyphenated form, the
                            // same form LauncherId.ToString() produces for the lookups in Exists.
                            info.launcherId = System.Convert.ToString(launcherInfo.LauncherId);
                            info.lifeStamp = System.Convert.ToString(launcherInfo.LifeStamp, System.Globalization.CultureInfo.InvariantCulture);
                            infos.Add(info);

                            store.launcherInfo = infos.ToArray();
                        }

                        // The same truncate-and-rewind as in SetPostProcessingActivated, so the
                        // rewritten XML replaces the old content completely.
                        stream.SetLength(0);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        serializer.Serialize(stream, store);

                        return true;
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    return false;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    System.Threading.Thread.Sleep(500);
                    failedAttempts++;
                }
            }
            return false;
        }

        /// <summary>
        /// A linear search that returns the index of the first entry whose id equals the given
        /// string, or -1 when there is no match or the array is null.
        /// </summary>
        private static int Exists(Cyteza.Updater.Xsd.LauncherPoolStore.launcherInfo[] infos, string id)
        {
            if (infos != null)
            {
                for (int i = 0; i < infos.Length; i++)
                {
                    if (infos[i].launcherId.CompareTo(id) == 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
