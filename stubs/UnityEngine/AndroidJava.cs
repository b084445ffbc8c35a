// Stands in for Unity's AndroidJavaClass and AndroidJavaObject, for the one Java class the scripts use:
// java/util/Locale. Locale.getDefault() is the locale of the host's language setting
// (Application.systemLanguage); names are given in US English, as getDisplayName/getDisplayCountry(Locale.US).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Display name and country of each language's usual locale.
		static readonly Dictionary<string, string[]> locales = new Dictionary<string, string[]>
		{
			{ "English", new string[] { "English (United States)", "United States" } },
			{ "French", new string[] { "French (France)", "France" } },
			{ "Italian", new string[] { "Italian (Italy)", "Italy" } },
			{ "German", new string[] { "German (Germany)", "Germany" } },
			{ "Spanish", new string[] { "Spanish (Spain)", "Spain" } },
			{ "Portuguese", new string[] { "Portuguese (Portugal)", "Portugal" } },
			{ "Danish", new string[] { "Danish (Denmark)", "Denmark" } },
			{ "Dutch", new string[] { "Dutch (Netherlands)", "Netherlands" } },
			{ "Finnish", new string[] { "Finnish (Finland)", "Finland" } },
			{ "Japanese", new string[] { "Japanese (Japan)", "Japan" } },
			{ "Korean", new string[] { "Korean (South Korea)", "South Korea" } },
			{ "Norwegian", new string[] { "Norwegian (Norway)", "Norway" } },
			{ "Polish", new string[] { "Polish (Poland)", "Poland" } },
			{ "Russian", new string[] { "Russian (Russia)", "Russia" } },
			{ "Chinese", new string[] { "Chinese (China)", "China" } },
			{ "Swedish", new string[] { "Swedish (Sweden)", "Sweden" } },
			{ "Turkish", new string[] { "Turkish (Turkey)", "Turkey" } },
		};

		string displayName;
		string displayCountry;

		internal AndroidJavaObject()
		{
		}

		internal static AndroidJavaObject Locale(string language)
		{
			string[] names;
			if (!locales.TryGetValue(language, out names))
				names = new string[] { language, string.Empty };
			AndroidJavaObject locale = new AndroidJavaObject();
			locale.displayName = names[0];
			locale.displayCountry = names[1];
			return locale;
		}

		/// <summary>
		/// Unity calls any Java method through JNI; here only getDisplayName and getDisplayCountry
		/// answer, args are ignored (so the name is US English with or without Locale.US), and any
		/// other method throws NotSupportedException.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getDisplayName" && displayName != null)
				return (T)(object)displayName;
			if (methodName == "getDisplayCountry" && displayCountry != null)
				return (T)(object)displayCountry;
			throw new NotSupportedException("AndroidJavaObject stand-in: no method " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Only java/util/Locale.getDefault answers; any other static method throws rather than
		/// reaching Java.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault")
				return (T)(object)Locale(Application.systemLanguage.ToString());
			throw new NotSupportedException("AndroidJavaClass stand-in: no static method " + className + "." + methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "java/util/Locale" && fieldName == "US")
				return (T)(object)Locale("English");
			throw new NotSupportedException("AndroidJavaClass stand-in: no static field " + className + "." + fieldName);
		}
	}
}
