// Stand-in for I2 Localization (Inter Illusion): LocalizationManager over NGUI's Localization; the
// languages are the columns of Resources/Localization.csv.
using System;

namespace I2.Loc {

	public static class LocalizationManager {
		/// <summary>The language in use; setting one that the csv lacks leaves it as it was.</summary>
		public static string CurrentLanguage {
			get { return Localization.language; }
			set {
				string idioma = Buscar(value, true);
				if (idioma != null) Localization.language = idioma;
			}
		}

		/// <summary>Whether the csv has the language; allowDiscartingRegion also matches "English (Canada)"
		/// with "English". The csv is loaded on first use, so initialize changes nothing.</summary>
		public static bool HasLanguage(string language, bool allowDiscartingRegion, bool initialize) {
			return Buscar(language, allowDiscartingRegion) != null;
		}

		// El nombre de la columna del csv para ese idioma, o null.
		static string Buscar(string idioma, bool sinRegion) {
			if (string.IsNullOrEmpty(idioma)) return null;
			string[] idiomas = Localization.knownLanguages;
			int i = Array.IndexOf(idiomas, idioma);
			if (i >= 0) return idiomas[i];
			if (!sinRegion) return null;
			foreach (string l in idiomas)
				if (string.Equals(SinRegion(l), SinRegion(idioma), StringComparison.OrdinalIgnoreCase)) return l;
			return null;
		}

		static string SinRegion(string idioma) {
			int i = idioma.IndexOf('(');
			return (i < 0 ? idioma : idioma.Substring(0, i)).Trim();
		}
	}
}
