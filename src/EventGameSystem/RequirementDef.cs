/*
 * Declares RequirementDef, with only an empty public constructor and no state.
 */
namespace EventGameSystem {
	public class RequirementDef {
		public RequirementDef() {
		}
	}
}
