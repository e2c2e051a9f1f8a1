/*
 * Fills a record like FillRecordCommand but also ends editing afterwards, where the base EndEdit
 * does nothing.
 */
namespace DevExpress.EasyTest.Framework.Commands {
	public class EditRecordCommand : FillRecordCommand {
		protected override void BeginEdit(IGridCellControlCreation cellControlCreation, int rowIndex) {
			cellControlCreation.BeginEdit(rowIndex);
		}
		protected override void EndEdit(IGridCellControlCreation cellControlCreation) {
			cellControlCreation.EndEdit();
		}
	}
}
