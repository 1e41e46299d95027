// 站点脚本：提示、跳转，以及表格行在鼠标移入、移出、点击时的样式
function ShowMsg(strMsg) {
    alert(strMsg);
}

function GoUrl(strUrl) {
    window.location.href = strUrl;
}

// 行的样式：选中的行用 classClick / classClickOn，其余用 classNormal / classOn
function SetTRcolorOver(tr, classNormal, classOn, classClick, classClickOn) {
    tr.className = tr.getAttribute("data-clicked") ? classClickOn : classOn;
}

function SetTRcolorOut(tr, classNormal, classOn, classClick, classClickOn) {
    tr.className = tr.getAttribute("data-clicked") ? classClick : classNormal;
}

// bOnlyOne：表中只留一行选中；bToggle：再次点击取消选中
function SetTRcolorClick(bOnlyOne, table, tr, strUnused1, strUnused2, bToggle, classNormal, classOn, classClick, classClickOn) {
    var bClick = !(bToggle && tr.getAttribute("data-clicked"));
    if (bOnlyOne && table && table.rows) {
        for (var i = 0; i < table.rows.length; i++) {
            var row = table.rows[i];
            if (row != tr && row.getAttribute("data-clicked")) {
                row.removeAttribute("data-clicked");
                row.className = row.getAttribute("data-class");
            }
        }
    }
    tr.setAttribute("data-class", classNormal);
    if (bClick) {
        tr.setAttribute("data-clicked", "1");
        tr.className = classClickOn;
    } else {
        tr.removeAttribute("data-clicked");
        tr.className = classOn;
    }
}
