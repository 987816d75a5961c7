// The hover colours of HMI_ButtonCircle's buttons, for this library's buttons as window.HMI_ButtonLinkRect.
import { changeBackgroundColor, resetBackgroundColor } from '../../HMI_ButtonCircle/js/TileButton.js';

window.HMI_ButtonLinkRect = { changeBackgroundColor, resetBackgroundColor };
