/*
 * Resolves "#"-prefixed text keys into display strings through one shared object whose current
 * language sits in a single mutable property. A nested table maps a two-letter language code to a
 * table of keys and texts for four languages. Translate picks the table for the requested
 * language, or for the current one, and turns to the German table only when that code is absent
 * from the outer table. Anything still unresolved goes to the host's translator, whose answer is
 * used only if it differs from the key. An unknown key therefore yields a marked string rather
 * than a missing value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace de.cyteza.bundle_plugin
{
    /// <summary>
    /// Sealed with a private constructor, so Instance is the only object. Every caller therefore
    /// reads and changes the same Lang.
    /// </summary>
    public sealed class CTranslate
    {
        /// <summary>
        /// Current language code, used whenever Translate gets no language argument. It starts as
        /// German, so lookups work before anything sets Lang.
        /// </summary>
        private string _lang = "de";

        /// <summary>
        /// The outer key is the language code and the inner key is the "#"-prefixed text key. Both
        /// levels use the default string comparer, so matching is exact and case-sensitive: "EN" is
        /// not "en" and is handled as an unknown language, which means it is answered from the
        /// German table. Because the German table also serves unknown codes, that fallback only
        /// finds keys the German table itself holds.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _dict = new Dictionary<string, Dictionary<string, string>>() {
        { "de",
            new Dictionary<string, string>() {
                { "#bundle_menu", "Globale Bibliothek" },
                { "#bundle_load", "Das Globale Bibliotheks Modul wurde geladen..." },
                { "#bundle_import", "Globale Bibliothek importieren" },
                { "#bundle_export", "Globale Bibliothek exportieren" },
                { "#bundle_imported", "Globale Bibliothek importiert." },
                { "#bundle_exported", "Globale Bibliothek exportiert." },
                { "#bundle_add_object", "In globale Bibliothek kopieren" },
                { "#bundle_objects", "Objekte" },
                { "#bundle_references", "Verweise" },
                { "#bundle_save_bundle_error", "Globale Bibliothek konnte nicht gespeichert werden!" },
                { "#bundle_save_project_error", "Project konnte nicht gespeichert werden!" },
                { "#bundle_load_project_error", "Project konnte nicht geladen werden!" },
                { "#bundle_load_bundle_error", "Globale Bibliothek konnte nicht geladen werden!" },
                { "#bundle_not_bundle_error", "Datei ist keine gültige Globale Bibliothek!" },
                { "#bundle_not_project_error", "Datei ist kein gültiges Projekt!" },
                { "#bundle_added", "zur globalen Bibliothek hinzugefügt." },
                { "#bundle_removed", "aus globalen Bibliothek entfernt." },
                { "#bundle_edited", "wurde in der globalen Bibliothek editiert." },
                { "#bundle_purge", "Globale Bibliothek leeren" },
                { "#bundle_purged", "Globale Bibliothek wurde geleert." },
                { "#bundle_ask_purge", "Soll die Globale Bibliothek wirklich geleert werden?" },
                { "#bundle_ask_purge_head", "Bibliothek leeren?" },
                { "#bundle_object", "Objekt" },
                { "#bundle_slot", "Slot" },
                { "#bundle_reference", "Beschreibung externer Verweis" },
                { "#bundle_description", "Bezeichnung" },
                { "#bundle_object_type", "Objekt-Typ" },
                { "#bundle_count", "Anzahl" },
                { "#bundle_edit_reference_info", "Verweis Beschreibung editieren." },
                { "#bundle_imported_functions", "Importierte Funktionen" },
                { "#bundle_import_room_label", "Raumname für freie Funktionen:" },
                { "#bundle_import_ok", "Importieren" },
                { "#bundle_import_cancel", "Abbrechen" },
                { "#bundle_import_label", "Es sind folgende Verweise in der Bibliothek vorhanden. Diese können jetzt direkt zugewiesen werden." },
                { "#bundle_import_match_tip", "Versuchen die Verweise automatisch, nach Namen, aufzulösen." },
                { "#bundle_remove_item_tip", "Element entfernen." },
                { "#bundle_edit_reference_tip", "Verweis editieren." },
                { "#bundle_type_room", "Raum" },
                { "#bundle_type_floor", "Stockwerk" },
                { "#bundle_type_plugin", "Plugin" },
                { "#bundle_type_user", "Benutzer" },
                { "#bundle_type_usergrp", "Gruppe" },
                { "#bundle_type_device", "Gerät" },
                { "#bundle_type_roomdevice", "Raumgerät" },
                { "#bundle_type_function", "Gewerke-Funktion" },
                { "#bundle_type_mytouchbtns", "MyTouch" },
                { "#bundle_type_browser", "URL" },
                { "#bundle_type_menu", "Menü" },
                { "#bundle_type_page", "Menü-Seite" },
                { "#bundle_type_terminal", "Endgerät" },
                { "#bundle_backup_text", "Backup vor Import einer Bibliothek" },
                { "#bundle_ask_save", "Das Projekt wird vor einem Import automatisch gespeichert." }
            }
        },
        { "en",
            new Dictionary<string,string>(){
                { "#bundle_menu", "Global library" },
                { "#bundle_load", "The Global Library module has been loaded..." },
                { "#bundle_import", "Import global library" },
                { "#bundle_export", "Export global library" },
                { "#bundle_imported", "Global library imported." },
                { "#bundle_exported", "Global library exported." },
                { "#bundle_add_object", "Copy to global library" },
                { "#bundle_objects", "Objects" },
                { "#bundle_references", "References" },
                { "#bundle_save_bundle_error", "Global library could not be saved!" },
                { "#bundle_save_project_error", "Project could not be saved!" },
                { "#bundle_load_project_error", "Project could not be loaded!" },
                { "#bundle_load_bundle_error", "Global library could not be loaded!" },
                { "#bundle_not_bundle_error", "The file is not a valid global library!" },
                { "#bundle_not_project_error", "The file is not a valid project!" },
                { "#bundle_added", "added to the global library." },
                { "#bundle_removed", "removed from the global library." },
                { "#bundle_edited", "was edited in the global library." },
                { "#bundle_purge", "Empty global library" },
                { "#bundle_purged", "Global library was emptied." },
                { "#bundle_ask_purge", "Should the global library be really emptied?" },
                { "#bundle_ask_purge_head", "Empty library?" },
                { "#bundle_object", "Object" },
                { "#bundle_slot", "Slot" },
                { "#bundle_reference", "Description of external reference" },
                { "#bundle_description", "Designation" },
                { "#bundle_object_type", "Object type" },
                { "#bundle_count", "Number" },
                { "#bundle_edit_reference_info", "Edit reference description." },
                { "#bundle_imported_functions", "Imported functions" },
                { "#bundle_import_room_label", "Room name for available functions:" },
                { "#bundle_import_ok", "Import" },
                { "#bundle_import_cancel", "Cancel" },
                { "#bundle_import_label", "The following references are available in the library. They can now be directly assigned." },
                { "#bundle_import_match_tip", "Attempt to resolve the references automatically by name." },
                { "#bundle_remove_item_tip", "Remove element." },
                { "#bundle_edit_reference_tip", "Edit reference." },
                { "#bundle_type_room", "Room" },
                { "#bundle_type_floor", "Floor" },
                { "#bundle_type_plugin", "Plug-in" },
                { "#bundle_type_user", "User" },
                { "#bundle_type_usergrp", "Group" },
                { "#bundle_type_device", "Device" },
                { "#bundle_type_roomdevice", "Room device" },
                { "#bundle_type_function", "Trades function" },
                { "#bundle_type_mytouchbtns", "MyTouch" },
                { "#bundle_type_browser", "URL" },
                { "#bundle_type_menu", "Menu" },
                { "#bundle_type_page", "Menu-Page" },
                { "#bundle_type_terminal", "End device" },
                { "#bundle_backup_text", "Backup prior to import of a library" },
                { "#bundle_ask_save", "The project is automatically saved prior to an import." }
            }
        },
        { "fr",
            new Dictionary<string, string>() {
                { "#bundle_menu", "Bibliothèque globale" },
                { "#bundle_load", "Le module de la bibliothèque globale a été chargé..." },
                { "#bundle_import", "Importer une bibliothèque globale" },
                { "#bundle_export", "Exporter une bibliothèque globale" },
                { "#bundle_imported", "Bibliothèque globale importée." },
                { "#bundle_exported", "Bibliothèque globale exportée." },
                { "#bundle_add_object", "Copier dans la bibliothèque globale" },
                { "#bundle_objects", "Objets" },
                { "#bundle_references", "Renvois" },
                { "#bundle_save_bundle_error", "La bibliothèque globale n'a pas pu être enregistrée !" },
                { "#bundle_save_project_error", "Le projet n'a pas pu être enregistré !" },
                { "#bundle_load_project_error", "Le projet n'a pas pu être chargé !" },
                { "#bundle_load_bundle_error", "La bibliothèque globale n'a pas pu être chargée !" },
                { "#bundle_not_bundle_error", "Le fichier ne constitue pas une bibliothèque globale valide !" },
                { "#bundle_not_project_error", "Le fichier ne constitue pas un projet valide !" },
                { "#bundle_added", "ajouté à la bibliothèque globale." },
                { "#bundle_removed", "supprimé de la bibliothèque globale." },
                { "#bundle_edited", "a été édité dans la bibliothèque globale." },
                { "#bundle_purge", "Vider une bibliothèque globale" },
                { "#bundle_purged", "La bibliothèque globale a été vidée." },
                { "#bundle_ask_purge", "Voulez-vous vraiment vider la bibliothèque globale ?" },
                { "#bundle_ask_purge_head", "Vider la bibliothèque ?" },
                { "#bundle_object", "objet" },
                { "#bundle_slot", "Emplacement" },
                { "#bundle_reference", "Description d'un renvoi externe" },
                { "#bundle_description", "Désignation" },
                { "#bundle_object_type", "Type d'objet" },
                { "#bundle_count", "Nombre" },
                { "#bundle_edit_reference_info", "Éditer la description du renvoi." },
                { "#bundle_imported_functions", "Fonctions importées" },
                { "#bundle_import_room_label", "Nom de local pour les fonctions libres :" },
                { "#bundle_import_ok", "Importer" },
                { "#bundle_import_cancel", "Annuler" },
                { "#bundle_import_label", "La bibliothèque contient les renvois suivants. Ceux-ci peuvent être désormais directement affectés." },
                { "#bundle_import_match_tip", "Essayer de résoudre automatiquement les renvois par noms." },
                { "#bundle_remove_item_tip", "Supprimer l'élément." },
                { "#bundle_edit_reference_tip", "Éditer le renvoi." },
                { "#bundle_type_room", "Local" },
                { "#bundle_type_floor", "Étage" },
                { "#bundle_type_plugin", "PlugIn" },
                { "#bundle_type_user", "Utilisateur" },
                { "#bundle_type_usergrp", "Groupe" },
                { "#bundle_type_device", "Appareil" },
                { "#bundle_type_roomdevice", "Appareil d'ambiance" },
                { "#bundle_type_function", "Fonction des équipements" },
                { "#bundle_type_mytouchbtns", "MyTouch" },
                { "#bundle_type_browser", "URL" },
                { "#bundle_type_menu", "Menu" },
                { "#bundle_type_page", "Menu page" },
                { "#bundle_type_terminal", "Appareil terminaux" },
                { "#bundle_backup_text", "Sauvegarde avant l'importation d'une bibliothèque" },
                { "#bundle_ask_save", "Le projet est automatiquement sauvegardé avant une importation." }
            }
        },
        { "it",
            new Dictionary<string,string>(){
                { "#bundle_menu", "Libreria globale" },
                { "#bundle_load", "La libreria globale Modulo è stata caricata..." },
                { "#bundle_import", "Importazione della libreria globale" },
                { "#bundle_export", "Esportazione della libreria globale" },
                { "#bundle_imported", "Libreria globale importata." },
                { "#bundle_exported", "Libreria globale esportata." },
                { "#bundle_add_object", "Copia nella libreria globale" },
                { "#bundle_objects", "Oggetti" },
                { "#bundle_references", "Riferimenti" },
                { "#bundle_save_bundle_error", "Non è stato possibile salvare la libreria globale!" },
                { "#bundle_save_project_error", "Non è stato possibile salvare il progetto!" },
                { "#bundle_load_project_error", "Non è stato possibile caricare il progetto!" },
                { "#bundle_load_bundle_error", "Non è stato possibile caricare la libreria globale!" },
                { "#bundle_not_bundle_error", "Il file non è una libreria globale valida!" },
                { "#bundle_not_project_error", "Il file non è un progetto valido!" },
                { "#bundle_added", "Aggiunto alla libreria globale." },
                { "#bundle_removed", "Rimosso dalla libreria globale." },
                { "#bundle_edited", "È stato modificato nella libreria globale." },
                { "#bundle_purge", "Svuotamento della libreria globale" },
                { "#bundle_purged", "La libreria globale è stata svuotata." },
                { "#bundle_ask_purge", "Vuoi veramente svuotare la libreria globale?" },
                { "#bundle_ask_purge_head", "Vuoi svuotare la libreria?" },
                { "#bundle_object", "Oggetto" },
                { "#bundle_slot", "Slot" },
                { "#bundle_reference", "Descrizione riferimento esterno" },
                { "#bundle_description", "Nome" },
                { "#bundle_object_type", "Tipo di oggetto" },
                { "#bundle_count", "Quantità" },
                { "#bundle_edit_reference_info", "Modificare descrizione riferimento." },
                { "#bundle_imported_functions", "Funzioni importate" },
                { "#bundle_import_room_label", "Nome di stanza per funzioni libere:" },
                { "#bundle_import_ok", "Importa" },
                { "#bundle_import_cancel", "Annulla" },
                { "#bundle_import_label", "Nella libreria sono presenti i seguenti riferimenti. Questi possono essere ora assegnati direttamente." },
                { "#bundle_import_match_tip", "Tentare di risolvere automaticamente, per nome, i riferimenti." },
                { "#bundle_remove_item_tip", "Eliminare elemento." },
                { "#bundle_edit_reference_tip", "Modificare riferimento." },
                { "#bundle_type_room", "Stanza" },
                { "#bundle_type_floor", "Piano" },
                { "#bundle_type_plugin", "Plug-in" },
                { "#bundle_type_user", "Utenti" },
                { "#bundle_type_usergrp", "Gruppo" },
                { "#bundle_type_device", "Apparecchio" },
                { "#bundle_type_roomdevice", "Apparecchio stanza" },
                { "#bundle_type_function", "Impianti - funzione" },
                { "#bundle_type_mytouchbtns", "MyTouch" },
                { "#bundle_type_browser", "URL" },
                { "#bundle_type_menu", "Menu" },
                { "#bundle_type_page", "Menu pagina" },
                { "#bundle_type_terminal", "Terminal" },
                { "#bundle_backup_text", "Backup prima di importare una libreria" },
                { "#bundle_ask_save", "Il progetto viene salvato automaticamente prima di un'importazione." }
            }
        }
    };

        /// <summary>
        /// Private, so no second instance with its own language can be created. The tables are
        /// filled by field initializers, so nothing is left to do here.
        /// </summary>
        private CTranslate()
        {

        }

        /// <summary>
        /// Created eagerly during the type's static initialization, before any caller can reach
        /// Instance. It holds the only CTranslate object.
        /// </summary>
        private static readonly CTranslate instance = new CTranslate();

        /// <summary>
        /// Entry point for all callers. It returns the same object every time, so state set through
        /// one reference is seen through all others.
        /// </summary>
        public static CTranslate Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Changing this affects every later Translate call that omits a language, across all
        /// callers, since the instance is shared. The setter does not validate the value.
        /// </summary>
        public string Lang
        {
            get
            {
                return _lang;
            }
            // Any string is stored as is. A code outside the four tables makes later lookups use
            // the German table. A null value makes a later Translate call without a language
            // argument throw, because Dictionary.ContainsKey rejects a null key.
            set
            {
                _lang = value;
            }
        }

        /// <summary>
        /// Returns the text for key in lang, or in the current Lang when lang is omitted or null.
        /// Keys without a leading "#" are treated as already-final text. The lookup order depends
        /// on whether lang is known: a known language that lacks the key goes straight to the host
        /// translator and is not answered from German. key must not be null, since StartsWith is
        /// called on it before any lookup.
        /// </summary>
        public string Translate(string key, string lang = null)
        {
            // An explicit lang affects only this call and leaves Lang and other callers unchanged.
            if (lang == null) lang = _lang;
            // Plain text such as "Room 1" is returned untouched and never reaches the tables or
            // the host translator. Callers can therefore pass keys and ready-made names through
            // the same method.
            if (!key.StartsWith("#"))
            {
                return key;
            }
            // For a known language, the answer comes from that language's own table or not at all
            // at this stage. For example, "#bundle_menu" with "fr" returns "Bibliothèque globale",
            // while a key missing from the French table falls through to the host translator
            // below.
            if (_dict.ContainsKey(lang))
            {
                if (_dict[lang].ContainsKey(key))
                {
                    return _dict[lang][key];
                }
            }
            else
            {
                // Only reached for a code outside the outer table, such as "es" or "EN". For
                // example, "#bundle_count" with "es" returns "Anzahl". The ContainsKey("de") check
                // keeps the lookup from throwing if the German table were ever absent.
                if ((_dict.ContainsKey("de")) && (_dict["de"].ContainsKey(key)))
                {
                    return _dict["de"][key];
                }
            }
            // Reached when neither local table supplied the key. The host's result counts as a
            // translation only when it differs from the key itself; an unchanged echo of the key
            // is treated as a miss.
            string Result = config_lib.CTranslate.Lng.Translate(key);
            if (!Result.Equals(key)) return Result;
            // Marks the miss with the language that was looked up. For example, "#bundle_foo" with
            // Lang "en" returns "(en) : #bundle_foo", so the key and the language it was requested
            // in stay visible to whoever displays the result.
            return "(" + lang + ") : " + key;
        }

    }
}
