namespace shipObjects
{

    public enum ObjectInteractions
    {
        /// <summary>
        /// Each names an object's first interaction (interactionText[0]), so both are 0.
        /// </summary>
        REPAIR=0,
        VIEW_SCHEDULE=0
    }

}
