/*
 * Platform-specific services the shared game code calls through. They cover reading, saving,
 * moving and deleting files; posting work to the main thread; async network messages and a
 * network-availability flag; the culture; sound playback; the on-screen keyboard tied to an
 * ITextReciever; the current version string; and full-version purchase, removal and rating.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using VikingTales.Common.Common.Sounds;

namespace VikingTales.Common.Dependency
{
    public interface IPlatformService
    {
        string[] ReadAllLines(string path);
        void SaveFile(string path, byte[] contents);
        byte[] LoadFile(string path);
        byte[] LoadContentFile(string path);
        void MoveFile(string path, string newPath);
        void DeleteFile(string path);

        void BeginInvokeOnMainThread(Action action);

        Task<bool> SendStringAsync(string msg);
        Task<string> SendRequestAsync(string msg);

        bool IsNetworkAvaible { get; }

        CultureInfo CultureInfo { get; set; }

        ISound PlaySound(string sound, bool loop);

        void SetKeyboardVisible(bool value, ITextReciever reciever);

        string GetCurrentVersion();

        /// <summary>
        /// The result is delivered through a callback, and its bool? type allows a null result as
        /// well as true and false.
        /// </summary>
        void CheckFullVersionBought(Action<bool?> res);
        void BuyFullVersion(Action<PurchaseResult> onDone);
        void RemoveFullVersionPurchase();
        void RateApp();
    }
}
