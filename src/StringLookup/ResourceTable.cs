// TEMPORARY compile skeleton; its owner replaces it.
namespace StringLookup { public static class ResourceTable { public static string Lg3BEkADPw(int i) { return null; } public static string GetString(int i) { return null; } public static string ResolveString(int i) { return null; } } }
