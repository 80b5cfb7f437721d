/*
 * Produces the project output only in submit mode. WriteProject runs a fixed sequence of steps
 * covering icons, templates, client project data, languages, design content, plugins, web icons,
 * an upload archive, scripts, timer and logic files, and an HTML5 pass. System registration is the
 * final step.
 */
using System;
using System.IO;
using System.IO.Compression;
using Velvalin.Datatypes;
using Velvalin.Utils;
using Velvalin.OutputFiles;

namespace Velvalin
{
	public static class Writer
	{
		//cleanup and write all files
		internal static void Write()
		{
			// In any other mode nothing is written.
			if (Program.Mode == Mode.Submit )
			{
            	
				WriteProject();
			}
		}
		
		private static void WriteProject()
		{
			FileIO.ClearHSUpload() ;
			Velvalin.OutputFiles.Systems.Write() ;
			
			// Icons are merged six times: once with no prefix and once with WhiteDesignPrefix,
			// each without a suffix and then with the 2x and the 3x iOS suffix.
			Velvalin.OutputFiles.Client.MergeIcons(Velvalin.OutputFiles.Templates.ProjectTemplates, "", "");
            Velvalin.OutputFiles.Client.MergeIcons(Velvalin.OutputFiles.Templates.ProjectTemplates, "", Program.IosSuffix2x);
            Velvalin.OutputFiles.Client.MergeIcons(Velvalin.OutputFiles.Templates.ProjectTemplates, "", Program.IosSuffix3x);
            Velvalin.OutputFiles.Client.MergeIcons(Velvalin.OutputFiles.Templates.ProjectTemplates, Program.WhiteDesignPrefix, "");
            Velvalin.OutputFiles.Client.MergeIcons(Velvalin.OutputFiles.Templates.ProjectTemplates, Program.WhiteDesignPrefix, Program.IosSuffix2x);
            Velvalin.OutputFiles.Client.MergeIcons(Velvalin.OutputFiles.Templates.ProjectTemplates, Program.WhiteDesignPrefix, Program.IosSuffix3x);

            Velvalin.OutputFiles.Templates.MergeTemplates(Velvalin.OutputFiles.Templates.ProjectTemplates);
			Velvalin.OutputFiles.Templates.WriteClient();
			
			Client.WriteProject(BuildingStructure.RootFloors) ;
			Client.WriteJsonProject();
			Client.MergeLanguageResources(Velvalin.OutputFiles.Templates.ProjectTemplates);
			Client.CopyProjectLanguage();
            Client.CopyDesignContent();
            Client.CopyXamlComponents();
            Plugins.CopyContent();
			Plugins.Write() ;
			Public.CopyWebIcons();
			Public.CreateHsfsUploadZip() ;
			Public.ScanFolder() ;

			// Node.js content is copied only when an _nodejs folder exists under the output path,
			// and a missing folder is skipped silently.
			String hsUploadPath = System.IO.Path.Combine(Program.OutputPath, Program.OptDirPart, "_nodejs");
			if(System.IO.Directory.Exists(hsUploadPath))
			{
				FileIO.CopyDirectory(hsUploadPath, Program.NodeScriptFolder, true);
			}
				
			Scripts.CopyScripts() ;
			Plugins.CreateDependenciesArchive() ;
			CTemp.write_timer_txt();
			CTemp.write_logic_xml();
			CTemp.write_gds_api();

			Html5Processor.Run();

			Velvalin.OutputFiles.Systems.Register();
		}
	}
}
