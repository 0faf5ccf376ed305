/*
 * Persists objects as files in a local folder, naming each file by a hash of a caller-given name
 * rather than by the name itself. Save packs the data with NpMessagePack into the stream of an
 * NpInternalFileConvert built from the file path and the given NpAes instance. Load unpacks from
 * the same kind of stream, so reading back needs the same hash mode for the name. Neither method
 * throws: failures go to the optional errorAction as a message.
 */
using System;
using System.IO;
using SELLEVIK.Chopin.Core;
using Neptune.Common;
using UnityEngine;

namespace Neptune.Data
{
    /// <summary>
    /// Neptune ローカルストレージクラスを定義します
    /// </summary>
    public class NpLocalStorage
    {
        /// <summary>
        /// ローカルストレージクラスのインスタンスを初期化します
        /// </summary>
        public NpLocalStorage()
        {
        }

        /// <summary>
        /// 指定したパスとファイルが既存のファイルであるかを判断します
        /// </summary>
        /// <param name="path">ローカル保存フォルダ</param>
        /// <param name="name">ローカル保存ファイル名</param>
        /// <param name="mode">ファイル名のハッシュアルゴリズム</param>
        /// <returns>path および file が存在する場合は true。それ以外の場合は false</returns>
        public static bool isFile(string path, string name, NpHashMode mode = NpHashMode.Sha1)
        {
            // The on-disk name is the hash of name under mode, joined to path with a slash, so the
            // same name under a different mode points to a different file. Callers must pass the
            // same mode to isFile, Save and Load.
            string filePath = string.Format("{0}/{1}", path, NpHash.GetHashString(name, mode));
            if (File.Exists(filePath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <remarks>
        /// 内部メモリに保存する場合、フォルダパスは"/"のみにするように注意してください。
        /// 連続して"//"を挟むと内部メモリに保存できません。
        /// </remarks>
        /// <param name="data">データ</param>
        /// <param name="path">ローカル保存フォルダ</param>
        /// <param name="name">ローカル保存ファイル名</param>
        /// <param name="mode">ファイル名のハッシュアルゴリズム</param>
        /// <param name="errorAction">エラー時挙動</param>
        public static void Save(object data, string path, string name, NpPackType type, NpAes aes, NpHashMode mode = NpHashMode.Sha1, Action<string> errorAction = null)
        {
            try
            {
                // When the file is absent the folder is created first; Directory.CreateDirectory
                // does nothing if the folder already exists.
                if (!isFile(path, name, mode))
                {
                    Directory.CreateDirectory(path);
                }

                string filePath = string.Format("{0}/{1}", path, NpHash.GetHashString(name, mode));
                Debug.LogFormat("LocalStorage Save FilePath = {0}", filePath);
                var file = new NpInternalFileConvert(filePath, aes.instance);
                NpMessagePack.Pack(data, file.GetStream(), type);
                Debug.LogFormat("LocalStorage Save FileSize = {0}", file.GetStream().Length);
                // Flush is called after packing and before Close, so the written stream is pushed
                // out before it is released.
                file.Flush();
                file.Close();
            }
            catch (IOException e)
            {
                // Errors of any kind are reported only through errorAction; with no callback they
                // are dropped, and the caller cannot tell that a save failed.
                if (errorAction != null)
                {
                    errorAction.Invoke(e.Message);
                }
            }
            catch (Exception e)
            {
                if (errorAction != null)
                {
                    errorAction.Invoke(e.Message);
                }
            }
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <remarks>
        /// 内部メモリに保存する場合、フォルダパスは"/"のみにするように注意してください。
        /// 連続して"//"を挟むと内部メモリに保存できません。
        /// </remarks>
        /// <param name="path">ローカル保存フォルダ</param>
        /// <param name="name">ローカル保存ファイル名</param>
        /// <param name="mode">ファイル名のハッシュアルゴリズム</param>
        /// <param name="errorAction">エラー時挙動</param>
        public static T Load<T>(string path, string name, NpAes aes, NpHashMode mode = NpHashMode.Sha1, Action<string> errorAction = null)
        {
            try
            {
                // A missing file does not end the call early: the folder is created and the read
                // is still attempted.
                if (!isFile(path, name, mode))
                {
                    Directory.CreateDirectory(path);
                }

                var filePath = string.Format("{0}/{1}", path, NpHash.GetHashString(name, mode));
                Debug.LogFormat("LocalStorage Load FilePath = {0}", filePath);

                var file = new NpInternalFileConvert(filePath, aes.instance);
                Debug.LogFormat("LocalStorage Load FileSize = {0}", file.GetStream().Length);

                var result = NpMessagePack.Unpack<T>(file.GetStream());

                file.Close();

                return result;
            }
            catch (IOException e)
            {
                if (errorAction != null)
                {
                    errorAction.Invoke(e.Message);
                }
                // On any failure the result is default(T), for example null for a class or 0 for
                // an int, so a failed load looks the same as stored default data.
                return default(T);
            }
            catch (Exception e)
            {
                if (errorAction != null)
                {
                    errorAction.Invoke(e.Message);
                }
                return default(T);
            }
        }
    }
}
