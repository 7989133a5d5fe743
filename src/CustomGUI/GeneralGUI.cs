using UnityEngine;


namespace CustomGUI
{
    public class GeneralGUI : MonoBehaviour
    {
        //------------------ Main Menu KONSTANTS [* P R E F I X  -> M M *] ------------------
        public const int MM_BUTTON_WIDTH = 200;
        public const int MM_BUTTON_HEIGHT = 80;
        /// <summary>
        /// Step is the button height plus a 20 gap: 80 + 20 = 100 between button origins.
        /// </summary>
        public const int MM_BUTTON_SHIFT_Y = 100;

        //------------------ Select Mode KONSTANTS [* P R E F I X  -> S M *] ------------------
        public const int SM_BUTTON_WIDTH = 200;
        public const int SM_BUTTON_HEIGHT = 80;
        public const int SM_BUTTON_SHIFT_Y = 100;

        //------------------ Player  Menu KONSTANTS [* P R E F I X  -> P M *] ------------------
        public const int PM_BUTTON_WIDTH = 200;
        public const int PM_BUTTON_HEIGHT = 80;
        public const int PM_BUTTON_SHIFT_Y = 100;
        public const int PM_NEW_PLAYER_MODAL_WIDTH = 160;
        public const int PM_NEW_PLAYER_MODAL_HEIGHT = 100;
        /// <summary>
        /// Modal buttons must fit the 160 × 100 dialog; a 100-wide button leaves 60 spare.
        /// </summary>
        public const int PM_NEW_PLAYER_MODAL_BUTTON_WIDTH = 100;
        public const int PM_NEW_PLAYER_MODAL_BUTTON_HEIGHT = 30;

        //------------------ Option  Menu KONSTANTS [* P R E F I X  -> O M *] ------------------
        public const int OM_BUTTON_WIDTH = 200;
        public const int OM_BUTTON_HEIGHT = 50;
        /// <summary>
        /// Options rows are tighter: 50 + 10 = 60 between origins.
        /// </summary>
        public const int OM_BUTTON_SHIFT_Y = 60;

    }
}
