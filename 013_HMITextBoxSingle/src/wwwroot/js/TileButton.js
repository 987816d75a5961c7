// The hover colours of HMI_ButtonCircle's buttons, for this library's buttons as window.HMI_TextBoxSingle.
import { changeBackgroundColor, resetBackgroundColor } from '../../HMI_ButtonCircle/js/TileButton.js';

window.HMI_TextBoxSingle = { changeBackgroundColor, resetBackgroundColor };
