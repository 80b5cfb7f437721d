/*
 * Contract for creating a disposable working folder for a project; the second method also takes a
 * password for protected projects.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces {
    public interface IWorkingDirectoryFactory {
        IWorkingfolder Create(string projectPath, string projectId);
        IWorkingfolder CreateAndTryExtractPasswordProtectedProject(string projectPath, string projectId, string password);
    }
}
