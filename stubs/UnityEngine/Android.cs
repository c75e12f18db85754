// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject) and, behind it, the
// game's Android activity and its SDK: requests are recorded and answered on the next frame through
// UnitySendMessage("MarReceive", "recieveMessageFromAndroid", json).
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public virtual void Call(string methodName, params object[] args)
        {
        }

        public virtual ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        /// <summary>UnityPlayer.currentActivity is the stand-in activity; other fields are null.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)AndroidActivity.Current;
            }
            return default(FieldType);
        }
    }

    /// <summary>
    /// The host's stand-in for the game's Android activity and its SDK (not Unity API). Each
    /// ReciveMessageFromUnity(type, msg) is recorded in Received; its answers come back on the next
    /// frame to the object named "MarReceive" as {"type":N,"msg":...}:
    /// login 1 -> 2; pay 2 -> 31 (payResult PayAnswer, the productId asked for, a new orderId);
    /// show interstitial 3 -> 18, 20; banner 4 -> 5, 6; show rewarded video 5 -> 24, 28, 26;
    /// gift code 6 -> 32 (propNumber 0, refused); splash 11 -> 12, 14; load interstitial 13 -> 17;
    /// load rewarded video 14 -> 23; others (7, 8, 12...) get no answer. InitSDK success (0) is sent
    /// once, on the first frame (again after Host.Reset). isSupportExit answers false.
    /// </summary>
    public class AndroidActivity : AndroidJavaObject
    {
        public static readonly AndroidActivity Current = new AndroidActivity();

        /// <summary>Every ReciveMessageFromUnity call, in order (cleared by Host.Reset).</summary>
        public static readonly List<(int type, string msg)> Received = new List<(int type, string msg)>();

        /// <summary>payResult of the pay answers: 0 unpaid; a test sets 1 (paid). Host.Reset sets 0.</summary>
        public static int PayAnswer;

        private static int orders;

#pragma warning disable CA2255 // runs when the engine library loads, so the first frame has the InitSDK answer
        [System.Runtime.CompilerServices.ModuleInitializer]
#pragma warning restore CA2255
        internal static void Start()
        {
            Host.Resetting += Restart;
            Restart();
        }

        private static void Restart()
        {
            Received.Clear();
            PayAnswer = 0;
            orders = 0;
            Answer(new List<string> { Message(0, "") });
        }

        private AndroidActivity()
        {
        }

        public override void Call(string methodName, params object[] args)
        {
            if (methodName != "ReciveMessageFromUnity") return;
            int type = Convert.ToInt32(args[0]);
            string msg = (string)args[1];
            Received.Add((type, msg));

            List<string> replies = new List<string>();
            switch (type)
            {
                case 1: // Login
                    replies.Add(Message(2, ""));
                    break;
                case 2: // Pay
                    orders++;
                    string productId = JsonDocument.Parse(msg).RootElement.TryGetProperty("ProductId", out JsonElement id) ? id.GetString() : "";
                    replies.Add(Message(31, JsonSerializer.Serialize(new { payResult = PayAnswer, productId, orderId = "order" + orders }, Plain)));
                    break;
                case 3: // ShowInterVideo
                    replies.Add(Message(18, ""));
                    replies.Add(Message(20, ""));
                    break;
                case 4: // BannerAD
                    replies.Add(Message(5, ""));
                    replies.Add(Message(6, ""));
                    break;
                case 5: // ShowRewardedVideo
                    replies.Add(Message(24, ""));
                    replies.Add(Message(28, ""));
                    replies.Add(Message(26, ""));
                    break;
                case 6: // Gift
                    replies.Add(Message(32, "{\"propNumber\":0,\"propType\":\"\",\"msg\":\"fail\"}"));
                    break;
                case 11: // ShowSplash
                    replies.Add(Message(12, ""));
                    replies.Add(Message(14, ""));
                    break;
                case 13: // LoadInterVideo
                    replies.Add(Message(17, ""));
                    break;
                case 14: // LoadRewardvideo
                    replies.Add(Message(23, ""));
                    break;
            }
            if (replies.Count > 0) Answer(replies);
        }

        public override ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (methodName == "isSupportExit") return (ReturnType)(object)false;
            return default(ReturnType);
        }

        /// <summary>Sends the replies on the next frame, in order, as UnitySendMessage would.</summary>
        private static void Answer(List<string> replies)
        {
            Host.AddUpdater(dt =>
            {
                foreach (string json in replies)
                {
                    GameObject target = GameObject.Find("MarReceive");
                    if (target == null)
                    {
                        Debug.LogWarning("UnitySendMessage: object MarReceive not found");
                        continue;
                    }
                    Debug.Log("Android -> " + json);
                    Host.Logged(() => target.SendMessage("recieveMessageFromAndroid", json));
                }
                return false;
            });
        }

        private static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private static string Message(int type, string msg)
        {
            return JsonSerializer.Serialize(new { type, msg }, Plain);
        }
    }
}
