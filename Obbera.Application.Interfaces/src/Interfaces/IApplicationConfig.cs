using System.Windows.Media;
using ElnoRex.Interfaces;

namespace Obbera.Application.Interfaces
	{
	/// <summary>
	/// Anwendung spezifische Konfigurationsbeschreibung. Wird von jeder Anwendung implementiert, und erlaubt so Programmcode auf der Basis
	/// von Konzepten abzuhandeln
	/// </summary>
	public interface IApplicationConfig
		{
		/// <summary>
		/// Langer Name der Anwendung
		/// </summary>
		/// <value>The name of the application long.</value>
		string ApplicationNameLong {get;}
		/// <summary>
		/// Kurzer Name der Anwendung (für Dateipfade)
		/// </summary>
		/// <value>The name of the application short.</value>
		string ApplicationNameShort {get;}
		/// <summary>
		/// Preview Bild für Home-Taste
		/// </summary>
		/// <value>The preview image.</value>
		ImageSource PreviewImage {get;}
		/// <summary>
		///  Text in der ersten Textreihe beim Schließen der Anwendung
		/// </summary>
		/// <value>The home text1.</value>
		string HomeText1 {get;}
		/// <summary>
		///  Text in der zweiten Textreihe beim Schließen der Anwendung
		/// </summary>
		/// <value>The home text2.</value>
		string HomeText2 {get;}
		/// <summary>
		///  Text in der dritten Textreihe beim Schließen der Anwendung
		/// </summary>
		/// <value>The home text3.</value>
		string HomeText3 {get;}
		/// <summary>
		/// Gets the allowed cultures.
		/// </summary>
		/// <value>The allowed cultures.</value>
		string[] AllowedCultures {get;}
		/// <summary>
		/// Gets an array of the preferred device-family.
		/// </summary>
		DeviceFamily[] PreferredDeviceFamilies {get;}
		/// <summary>
		/// Gets a value indicating whether [has support for vellevia SD].
		/// </summary>
		/// <value>
		/// <c>true</c> if [has support for vellevia SD]; otherwise, <c>false</c>.
		/// </value>
		bool HasSupportForVelleviaSD {get;}
		/// <summary>
		/// Gets a value indicating whether units should be persisted in iso units. (like C°)
		/// </summary>
		/// <value>
		///   <c>true</c> if units should be persisted always in iso units; otherwise, <c>false</c>.
		/// </value>
		bool PersistAlwaysIsoUnits {get;}
		}
	}
