// Keeps #coordinates (shown when AppSettings:DisplayCoord is true) at the mouse, showing its page position.
document.addEventListener('mousemove', function (e) {
    const box = document.getElementById('coordinates');
    if (box) {
        box.textContent = 'X: ' + e.pageX + ', Y: ' + e.pageY;
        box.style.left = (e.pageX + 12) + 'px';
        box.style.top = (e.pageY + 12) + 'px';
    }
});
