// Hover colours of the buttons. Importing the module sets window.HMI_ButtonCircle, which the
// buttons' onmouseover/onmouseout call; an empty hover colour changes nothing.
export function changeBackgroundColor(element, over, color) {
    if (over) {
        element.style.backgroundColor = color;
    }
}

export function resetBackgroundColor(element, over, color) {
    if (over) {
        element.style.backgroundColor = color;
    }
}

window.HMI_ButtonCircle = { changeBackgroundColor, resetBackgroundColor };
