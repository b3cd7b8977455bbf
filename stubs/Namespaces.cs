// Namespaces that the game only names in using lines (analytics, remote config, pooling, UI).
namespace Firebase.Analytics { public static class FirebaseAnalytics { } }
namespace Firebase.RemoteConfig { public static class FirebaseRemoteConfig { } }
namespace PathologicalGames { public static class PoolManager { } }
namespace UnityEngine.UI { public static class Text { } }
