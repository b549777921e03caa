using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

// Forms and types later issues write. Each exists here only with the constructors and members its
// callers use; an issue that writes one for real deletes its block here.
namespace LorlaNo
{
    // ---- Files ----
    // Issue 9 (Files) fills Files.
    internal class Files : Form { public Files(MainForm mf) { } }
    // Issue 9 (Files) fills frmEditFile.
    internal class frmEditFile : Form { public frmEditFile(MainForm mf) { } }
    // Issue 9 (Files) fills AddFileToUnitForm.
    internal class AddFileToUnitForm : Form { public AddFileToUnitForm(int idRutera, int fileType, MainForm mf, string hostCaption, string ipAddress) { } }
    // Issue 9 (Files) fills ViewFileContent.
    internal class ViewFileContent : Form { public ViewFileContent(byte[] content, bool flag, ruterDataSet.fajlDataTable table) { } }
    // Issue 9 (Files) fills UploadFrm.
    internal class UploadFrm : Form
    {
        public UploadFrm(int n) { }
        public void addRow(FirmwareReport r) { }
    }
    // Issue 9 (Files) fills UploadGroupFile.
    internal class UploadGroupFile : Form { public UploadGroupFile(TreeNode node) { } }
    // Issue 9 (Files) fills UploadFilesGrupe (the upload); issue 10 its executeSpecificCommand.
    internal partial class UploadFilesGrupe
    {
        public UploadFilesGrupe(ruterDataSet.fajlRow file, string mode, ruterDataSet.ruterRow router, UploadFrm form) { }
        public UploadFilesGrupe(ruterDataSet.ruterRow router) { }
        public void uploadFile() { }
        public void executeSpecificCommand(string command) { }
    }

    // ---- Operations ----
    // Issue 10 (Operations) fills Operations.
    internal class Operations : Form { public Operations(MainForm mf) { } }
    // Issue 10 (Operations) fills AdvancedSearchOperations.
    internal class AdvancedSearchOperations : Form { public AdvancedSearchOperations(MainForm mf) { } }
    // Issue 10 (Operations) fills AddOperationToUnit.
    internal class AddOperationToUnit : Form { public AddOperationToUnit(int idRutera, string hostCaption, string ipAddress, MainForm mf) { } }
    // Issue 10 (Operations) fills AddOperationToGroup.
    internal class AddOperationToGroup : Form { public AddOperationToGroup(MainForm mf, TreeNode node) { } }
}
