/*
 * Maps each ReactionType to its localized display name. Simple reactions each use their own
 * message key. Positions and scene assignments share numbered patterns that string.Format fills
 * with the value's number.
 */
using Extension.NGFC.Localization;

namespace Extension.NGFC.Model
{
    public static class ReactionTypeExtension
    {
        /// <summary>
        /// The if-chain returns on the first match and never throws. Values not tested fall through
        /// to the last return.
        /// </summary>
        public static string ConvertReactionTypeToName(this ReactionType reactionType)
        {
            if (reactionType == ReactionType.NoReaction)
            {
                return LocalizableStrings.Messages["NgfcNoReaction"].ToString();
            }
            if (reactionType == ReactionType.Up)
            {
                return LocalizableStrings.Messages["NgfcUp"].ToString();
            }
            if (reactionType == ReactionType.Down)
            {
                return LocalizableStrings.Messages["NgfcDown"].ToString();
            }
            if (reactionType == ReactionType.WorkingPosition)
            {
                return LocalizableStrings.Messages["NgfcWorkingPosition"].ToString();
            }
            if (reactionType == ReactionType.Stop)
            {
                return LocalizableStrings.Messages["NgfcStop"].ToString();
            }
            // The two group object reactions have separate keys: height and slat, versus slat
            // only.
            if (reactionType == ReactionType.HeightAndSlatViaGroupObject)
            {
                return LocalizableStrings.Messages["NgfcHeightAndSlatViaGroupObject"].ToString();
            }
            if (reactionType == ReactionType.OnlySlatViaGroupObject)
            {
                return LocalizableStrings.Messages["NgfcOnlySlatViaGroupObject"].ToString();
            }
            // Position1 to Position4 fill NgfcPositionNumber with 1 to 4; Position3, for example,
            // passes 3. If the localized pattern lacks {0}, string.Format ignores the number and
            // all four read the same.
            if (reactionType == ReactionType.Position1)
            {
                return string.Format(LocalizableStrings.Messages["NgfcPositionNumber"].ToString(), 1);
            }
            if (reactionType == ReactionType.Position2)
            {
                return string.Format(LocalizableStrings.Messages["NgfcPositionNumber"].ToString(), 2);
            }
            if (reactionType == ReactionType.Position3)
            {
                return string.Format(LocalizableStrings.Messages["NgfcPositionNumber"].ToString(), 3);
            }
            if (reactionType == ReactionType.Position4)
            {
                return string.Format(LocalizableStrings.Messages["NgfcPositionNumber"].ToString(), 4);
            }
            // Scene assignments use the key SceneAssignmentNumber, which lacks the Ngfc prefix of
            // the other keys, and each value passes its own number from 1 upward.
            if (reactionType == ReactionType.SceneAssignment1)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 1);
            }
            if (reactionType == ReactionType.SceneAssignment2)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 2);
            }
            if (reactionType == ReactionType.SceneAssignment3)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 3);
            }
            if (reactionType == ReactionType.SceneAssignment4)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 4);
            }
            if (reactionType == ReactionType.SceneAssignment5)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 5);
            }
            if (reactionType == ReactionType.SceneAssignment6)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 6);
            }
            if (reactionType == ReactionType.SceneAssignment7)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 7);
            }
            // Scene numbers match the enum suffix, so SceneAssignment8 shows the pattern filled
            // with 8.
            if (reactionType == ReactionType.SceneAssignment8)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 8);
            }
            if (reactionType == ReactionType.SceneAssignment9)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 9);
            }
            if (reactionType == ReactionType.SceneAssignment10)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 10);
            }
            if (reactionType == ReactionType.SceneAssignment11)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 11);
            }
            if (reactionType == ReactionType.SceneAssignment12)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 12);
            }
            if (reactionType == ReactionType.SceneAssignment13)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 13);
            }
            if (reactionType == ReactionType.SceneAssignment14)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 14);
            }
            if (reactionType == ReactionType.SceneAssignment15)
            {
                return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 15);
            }
            // Catch-all: SceneAssignment16 renders as scene 16, and so does every enum member not
            // tested above. An unhandled value therefore shows up as scene 16 rather than as an
            // error.
            return string.Format(LocalizableStrings.Messages["SceneAssignmentNumber"].ToString(), 16);
        }
    }
}
