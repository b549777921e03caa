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
    // Issue 9 (Files) fills UploadFilesGrupe (the upload); issue 10 its executeSpecificCommand.
    internal partial class UploadFilesGrupe
    {
        public UploadFilesGrupe(ruterDataSet.ruterRow router) { }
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
